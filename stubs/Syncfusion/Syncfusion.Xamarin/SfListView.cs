// Stand-in for Syncfusion.ListView.XForms (SfListView): a plain stack of Xamarin.Forms views, one per
// item made from ItemTemplate (or the view a DataTemplateSelector picks), followed by the footer.
using System.Collections;
using System.Collections.Specialized;
using Xamarin.Forms;

namespace Syncfusion.ListView.XForms
{
    public enum AutoFitMode { None, Height, DynamicHeight }

    public abstract class LayoutBase { }

    public class LinearLayout : LayoutBase { }

    public class SfListView : ContentView
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource),
            typeof(IEnumerable), typeof(SfListView), null, propertyChanged: OnItemsSourceChanged);
        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(nameof(ItemTemplate),
            typeof(DataTemplate), typeof(SfListView), null, propertyChanged: (b, o, n) => ((SfListView)b).Rebuild());
        public static readonly BindableProperty FooterTemplateProperty = BindableProperty.Create(nameof(FooterTemplate),
            typeof(DataTemplate), typeof(SfListView), null, propertyChanged: (b, o, n) => ((SfListView)b).Rebuild());
        /// <summary>
        /// This stub never reads AutoFitMode, ItemSpacing or LayoutManager, so item heights,
        /// spacing and layout do not follow them as they do in the library.
        /// </summary>
        public static readonly BindableProperty AutoFitModeProperty = BindableProperty.Create(nameof(AutoFitMode),
            typeof(AutoFitMode), typeof(SfListView), AutoFitMode.None);
        public static readonly BindableProperty ItemSpacingProperty = BindableProperty.Create(nameof(ItemSpacing),
            typeof(Thickness), typeof(SfListView), default(Thickness));
        public static readonly BindableProperty LayoutManagerProperty = BindableProperty.Create(nameof(LayoutManager),
            typeof(LayoutBase), typeof(SfListView), null);

        /// <summary>
        /// The stack is not wrapped in a ScrollView, so unlike the library's list this stub does
        /// not scroll its items.
        /// </summary>
        readonly StackLayout _stack = new StackLayout();

        public SfListView()
        {
            Content = _stack;
        }

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public DataTemplate ItemTemplate { get => (DataTemplate)GetValue(ItemTemplateProperty); set => SetValue(ItemTemplateProperty, value); }
        public DataTemplate FooterTemplate { get => (DataTemplate)GetValue(FooterTemplateProperty); set => SetValue(FooterTemplateProperty, value); }
        public AutoFitMode AutoFitMode { get => (AutoFitMode)GetValue(AutoFitModeProperty); set => SetValue(AutoFitModeProperty, value); }
        public Thickness ItemSpacing { get => (Thickness)GetValue(ItemSpacingProperty); set => SetValue(ItemSpacingProperty, value); }
        public LayoutBase LayoutManager { get => (LayoutBase)GetValue(LayoutManagerProperty); set => SetValue(LayoutManagerProperty, value); }

        static void OnItemsSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var listView = (SfListView)bindable;
            if (oldValue is INotifyCollectionChanged oldCollection)
                oldCollection.CollectionChanged -= listView.OnCollectionChanged;
            if (newValue is INotifyCollectionChanged newCollection)
                newCollection.CollectionChanged += listView.OnCollectionChanged;
            listView.Rebuild();
        }

        void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => Rebuild();

        void Rebuild()
        {
            _stack.Children.Clear();
            if (ItemsSource != null && ItemTemplate != null)
            {
                foreach (var item in ItemsSource)
                {
                    var template = ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, this) : ItemTemplate;
                    var view = CreateView(template);
                    if (view == null)
                        continue;
                    view.BindingContext = item;
                    _stack.Children.Add(view);
                }
            }

            // The footer keeps no context of its own, so it takes the list's BindingContext.
            var footer = CreateView(FooterTemplate);
            if (footer != null)
                _stack.Children.Add(footer);
        }

        static View CreateView(DataTemplate template)
        {
            var content = template?.CreateContent();
            return content is ViewCell cell ? cell.View : content as View;
        }
    }
}
