// Stand-in for Syncfusion.SfRadialMenu.XForms (SfRadialMenu, SfRadialMenuItem): the centre button
// view, tapped to open or close the menu, above the items, which show while the menu is open.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using Xamarin.Forms;

namespace Syncfusion.SfRadialMenu.XForms
{
    public class ItemTappedEventArgs : EventArgs { }

    public class SfRadialMenuItem : View, IButtonController
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(SfRadialMenuItem), null);
        public static readonly BindableProperty ImageProperty = BindableProperty.Create(nameof(Image), typeof(ImageSource), typeof(SfRadialMenuItem), null);
        public static readonly BindableProperty FontIconTextProperty = BindableProperty.Create(nameof(FontIconText), typeof(string), typeof(SfRadialMenuItem), null);
        public static readonly BindableProperty IconFontFamilyProperty = BindableProperty.Create(nameof(IconFontFamily), typeof(string), typeof(SfRadialMenuItem), null);

        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public ImageSource Image { get => (ImageSource)GetValue(ImageProperty); set => SetValue(ImageProperty, value); }
        public string FontIconText { get => (string)GetValue(FontIconTextProperty); set => SetValue(FontIconTextProperty, value); }
        public string IconFontFamily { get => (string)GetValue(IconFontFamilyProperty); set => SetValue(IconFontFamilyProperty, value); }

        public event EventHandler<ItemTappedEventArgs> ItemTapped;

        public void SendClicked() => ItemTapped?.Invoke(this, new ItemTappedEventArgs());
        public void SendPressed() { }
        public void SendReleased() { }
    }

    public class SfRadialMenu : ContentView
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(SfRadialMenu), null,
            propertyChanged: (b, o, n) => ((SfRadialMenu)b).OnItemsSourceChanged());
        public static readonly BindableProperty IsOpenProperty = BindableProperty.Create(nameof(IsOpen), typeof(bool), typeof(SfRadialMenu), true,
            propertyChanged: (b, o, n) => ((SfRadialMenu)b).Refresh());
        public static readonly BindableProperty CenterButtonViewProperty = BindableProperty.Create(nameof(CenterButtonView), typeof(View), typeof(SfRadialMenu), null,
            propertyChanged: (b, o, n) => ((SfRadialMenu)b).Refresh());
        public static readonly BindableProperty CenterButtonBackViewProperty = BindableProperty.Create(nameof(CenterButtonBackView), typeof(View), typeof(SfRadialMenu), null,
            propertyChanged: (b, o, n) => ((SfRadialMenu)b).Refresh());
        /// <summary>
        /// The colour, radius, font, drag, animation and Point properties from here on are only
        /// stored. Nothing in this stub reads them, so they change neither the look nor the
        /// behaviour, unlike in the library's menu.
        /// </summary>
        public static readonly BindableProperty CenterButtonBorderColorProperty = BindableProperty.Create(nameof(CenterButtonBorderColor), typeof(Color), typeof(SfRadialMenu), Color.Default);
        public static readonly BindableProperty CenterButtonBackgroundColorProperty = BindableProperty.Create(nameof(CenterButtonBackgroundColor), typeof(Color), typeof(SfRadialMenu), Color.Default);
        public static readonly BindableProperty SelectionColorProperty = BindableProperty.Create(nameof(SelectionColor), typeof(Color), typeof(SfRadialMenu), Color.Default);
        public static readonly BindableProperty CenterButtonRadiusProperty = BindableProperty.Create(nameof(CenterButtonRadius), typeof(double), typeof(SfRadialMenu), 0d);
        public static readonly BindableProperty CenterButtonFontFamilyProperty = BindableProperty.Create(nameof(CenterButtonFontFamily), typeof(string), typeof(SfRadialMenu), null);
        public static readonly BindableProperty IsDragEnabledProperty = BindableProperty.Create(nameof(IsDragEnabled), typeof(bool), typeof(SfRadialMenu), false);
        public static readonly BindableProperty EnableCenterButtonAnimationProperty = BindableProperty.Create(nameof(EnableCenterButtonAnimation), typeof(bool), typeof(SfRadialMenu), false);
        public static readonly BindableProperty PointProperty = BindableProperty.Create(nameof(Point), typeof(Point), typeof(SfRadialMenu), default(Point));

        readonly ContentView _center = new ContentView();
        /// <summary>
        /// The items sit in a plain vertical stack under the centre button, not in a circle around
        /// it as the library arranges them.
        /// </summary>
        readonly StackLayout _items = new StackLayout();

        public SfRadialMenu()
        {
            var tap = new TapGestureRecognizer();
            tap.Tapped += (s, e) => IsOpen = !IsOpen;
            _center.GestureRecognizers.Add(tap);
            Items.CollectionChanged += (s, e) => Refresh();
            Content = new StackLayout { Children = { _center, _items } };
        }

        public ObservableCollection<SfRadialMenuItem> Items { get; } = new ObservableCollection<SfRadialMenuItem>();

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public bool IsOpen { get => (bool)GetValue(IsOpenProperty); set => SetValue(IsOpenProperty, value); }
        public View CenterButtonView { get => (View)GetValue(CenterButtonViewProperty); set => SetValue(CenterButtonViewProperty, value); }
        public View CenterButtonBackView { get => (View)GetValue(CenterButtonBackViewProperty); set => SetValue(CenterButtonBackViewProperty, value); }
        public Color CenterButtonBorderColor { get => (Color)GetValue(CenterButtonBorderColorProperty); set => SetValue(CenterButtonBorderColorProperty, value); }
        public Color CenterButtonBackgroundColor { get => (Color)GetValue(CenterButtonBackgroundColorProperty); set => SetValue(CenterButtonBackgroundColorProperty, value); }
        public Color SelectionColor { get => (Color)GetValue(SelectionColorProperty); set => SetValue(SelectionColorProperty, value); }
        public double CenterButtonRadius { get => (double)GetValue(CenterButtonRadiusProperty); set => SetValue(CenterButtonRadiusProperty, value); }
        public string CenterButtonFontFamily { get => (string)GetValue(CenterButtonFontFamilyProperty); set => SetValue(CenterButtonFontFamilyProperty, value); }
        public bool IsDragEnabled { get => (bool)GetValue(IsDragEnabledProperty); set => SetValue(IsDragEnabledProperty, value); }
        public bool EnableCenterButtonAnimation { get => (bool)GetValue(EnableCenterButtonAnimationProperty); set => SetValue(EnableCenterButtonAnimationProperty, value); }
        public Point Point { get => (Point)GetValue(PointProperty); set => SetValue(PointProperty, value); }

        public void Close() => IsOpen = false;

        // A source of menu items takes the place of Items; a null or empty source leaves Items as they are.
        void OnItemsSourceChanged()
        {
            var items = ItemsSource?.OfType<SfRadialMenuItem>().ToList();
            if (items == null || items.Count == 0)
                return;
            Items.Clear();
            items.ForEach(Items.Add);
        }

        void Refresh()
        {
            _center.Content = IsOpen && CenterButtonBackView != null ? CenterButtonBackView : CenterButtonView;
            _items.Children.Clear();
            foreach (var item in Items)
                _items.Children.Add(item);
            _items.IsVisible = IsOpen;
        }
    }
}
