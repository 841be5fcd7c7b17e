// Stand-in for Syncfusion.XForms.ComboBox.SfComboBox and its settings types (package
// Syncfusion.SfComboBox.XForms): it holds a real Picker that offers DataSource (or ComboBoxSource),
// shown through DisplayMemberPath, and sets SelectedItem to the item picked there. In Token mode
// SelectedItem is the collection of picked items, shown as tokens below; a pick adds an item or,
// if it was picked already, takes it out.
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;

namespace Syncfusion.XForms.ComboBox
{
    public class SfComboBox : ContentView
    {
        public static readonly BindableProperty DataSourceProperty = Create<IEnumerable>(nameof(DataSource), null,
            (b, o, n) => ((SfComboBox)b).ShowItems());
        public static readonly BindableProperty SelectedItemProperty = Create<object>(nameof(SelectedItem), null,
            (b, o, n) => ((SfComboBox)b).ShowSelectedItem(), BindingMode.TwoWay);
        /// <summary>
        /// From here on, the font, colour, border and watermark colour properties are only stored.
        /// Nothing in this stub applies them to the Picker or the tokens label, while the library's
        /// combo box styles its text and drop-down with them.
        /// </summary>
        public static readonly BindableProperty FontFamilyProperty = Create<string>(nameof(FontFamily), null);
        public static readonly BindableProperty TextSizeProperty = Create(nameof(TextSize), 14d);
        public static readonly BindableProperty TextColorProperty = Create(nameof(TextColor), Color.Default);
        public static readonly BindableProperty ShowBorderProperty = Create(nameof(ShowBorder), true);
        public static readonly BindableProperty WatermarkColorProperty = Create(nameof(WatermarkColor), Color.Default);
        public static readonly BindableProperty DropDownTextColorProperty = Create(nameof(DropDownTextColor), Color.Default);
        public static readonly BindableProperty DropDownTextSizeProperty = Create(nameof(DropDownTextSize), 14d);
        public static readonly BindableProperty DropDownItemFontFamilyProperty = Create<string>(nameof(DropDownItemFontFamily), null);

        static BindableProperty Create<T>(string name, T defaultValue, BindableProperty.BindingPropertyChangedDelegate changed = null, BindingMode mode = BindingMode.OneWay) =>
            BindableProperty.Create(name, typeof(T), typeof(SfComboBox), defaultValue, mode, propertyChanged: changed);

        readonly Picker picker = new Picker();
        readonly Label tokens = new Label();
        bool showingSelection;

        public SfComboBox()
        {
            Content = new StackLayout { Children = { picker, tokens } };
            picker.SetBinding(IsEnabledProperty, new Binding(nameof(IsEnabled), source: this));
            picker.SelectedIndexChanged += (s, e) =>
            {
                if (showingSelection)
                    return;
                if (MultiSelectMode == MultiSelectMode.None)
                    SelectedItem = picker.SelectedItem;
                else if (picker.SelectedItem != null)
                {
                    var items = new ObservableCollection<object>(SelectedItem as IEnumerable<object> ?? new object[0]);
                    if (!items.Remove(picker.SelectedItem))
                        items.Add(picker.SelectedItem);
                    SelectedItem = items;
                }
            };
        }

        public IEnumerable DataSource { get => (IEnumerable)GetValue(DataSourceProperty); set => SetValue(DataSourceProperty, value); }
        public IEnumerable ComboBoxSource { get => DataSource; set => DataSource = value; }
        public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }
        public string FontFamily { get => (string)GetValue(FontFamilyProperty); set => SetValue(FontFamilyProperty, value); }
        public double TextSize { get => (double)GetValue(TextSizeProperty); set => SetValue(TextSizeProperty, value); }
        public Color TextColor { get => (Color)GetValue(TextColorProperty); set => SetValue(TextColorProperty, value); }
        public bool ShowBorder { get => (bool)GetValue(ShowBorderProperty); set => SetValue(ShowBorderProperty, value); }
        public Color WatermarkColor { get => (Color)GetValue(WatermarkColorProperty); set => SetValue(WatermarkColorProperty, value); }
        public Color DropDownTextColor { get => (Color)GetValue(DropDownTextColorProperty); set => SetValue(DropDownTextColorProperty, value); }
        public double DropDownTextSize { get => (double)GetValue(DropDownTextSizeProperty); set => SetValue(DropDownTextSizeProperty, value); }
        public string DropDownItemFontFamily { get => (string)GetValue(DropDownItemFontFamilyProperty); set => SetValue(DropDownItemFontFamilyProperty, value); }

        public string Watermark { get => picker.Title; set => picker.Title = value; }
        public string DisplayMemberPath
        {
            get => (picker.ItemDisplayBinding as Binding)?.Path;
            set => picker.ItemDisplayBinding = value == null ? null : new Binding(value);
        }
        /// <summary>
        /// This stub never reads these settings, so they change nothing on screen, unlike in the
        /// library.
        /// </summary>
        public DropDownButtonSettings DropDownButtonSettings { get; set; }
        public MultiSelectMode MultiSelectMode { get; set; }
        public TokensWrapMode TokensWrapMode { get; set; }
        public bool IsSelectedItemsVisibleInDropDown { get; set; }
        public double DropDownCornerRadius { get; set; }
        public bool EnableAutoSize { get; set; }

        void ShowItems()
        {
            showingSelection = true;
            picker.ItemsSource = DataSource as IList ?? DataSource?.Cast<object>().ToList();
            showingSelection = false;
            ShowSelectedItem();
        }

        void ShowSelectedItem()
        {
            showingSelection = true;
            var items = MultiSelectMode == MultiSelectMode.None ? null : SelectedItem as IEnumerable<object>;
            picker.SelectedItem = MultiSelectMode == MultiSelectMode.None ? SelectedItem : null;
            tokens.Text = items == null || picker.ItemsSource == null ? null
                : string.Join(", ", items.Select(i => picker.Items.ElementAtOrDefault(picker.ItemsSource.IndexOf(i))));
            showingSelection = false;
        }
    }

    public class DropDownButtonSettings
    {
        public double Width { get; set; }
        public double Height { get; set; }
        public View View { get; set; }
    }

    public enum MultiSelectMode { None, Token }

    public enum TokensWrapMode { None }
}
