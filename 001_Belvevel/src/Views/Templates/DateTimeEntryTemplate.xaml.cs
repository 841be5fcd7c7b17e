/*
 * A Xamarin.Forms template that exposes a bindable IsReadOnly flag, false by default, and uses it
 * to switch its calendar date picker between editable and locked; setting the property fires a
 * static change callback that updates the picker.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Belvevel.Views.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DateTimeEntryTemplate : TemplateBase
    {
        /// <summary>
        /// The propertyChanged callback runs only when the value actually changes, so the default
        /// false leaves the picker as XAML defines it.
        /// </summary>
        public static readonly BindableProperty IsReadOnlyProperty = BindableProperty.Create(nameof(IsReadOnly), typeof(bool), typeof(TextEntryTemplate), false, BindingMode.Default, null, OnIsReadOnlyPropertyChanged);

        public DateTimeEntryTemplate()
        {
            InitializeComponent();
        }

        public bool IsReadOnly
        {
            get { return (bool)GetValue(IsReadOnlyProperty); }
            set { SetValue(IsReadOnlyProperty, value); }
        }

        /// <summary>
        /// Inverts the new value: true disables the picker, and false enables it again.
        /// </summary>
        static void OnIsReadOnlyPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as DateTimeEntryTemplate).calendarDatePicker.IsEnabled = !(bool)newValue;
        }
    }
}
