/*
 * Exposes a bindable IsReadOnly flag on this decimal entry template and, whenever it changes,
 * copies the new value onto the inner numericEntry control.
 */
using Syncfusion.XForms.Border;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Belvevel.Behaviors;

namespace Belvevel.Views.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DecimalEntryTemplate : TemplateBase
    {
        public bool IsReadOnly
        {
            get { return (bool)GetValue(IsReadOnlyProperty); }
            set { SetValue(IsReadOnlyProperty, value); }
        }

        /// <summary>
        /// Defaults to false, and the change callback runs only when the value actually changes.
        /// </summary>
        public static readonly BindableProperty IsReadOnlyProperty =
            BindableProperty.Create("IsReadOnly",
                typeof(bool),
                typeof(DecimalEntryTemplate),
                false,
                BindingMode.Default,
                propertyChanged: OnIsReadOnlyPropertyChanged);

        public DecimalEntryTemplate()
        {
            InitializeComponent();
        }

        private static void OnIsReadOnlyPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var template = bindable as DecimalEntryTemplate;
            // The check skips the update if the bindable is not this template or if numericEntry
            // has not been created by InitializeComponent yet.
            if (template?.numericEntry != null)
            {
                template.numericEntry.IsReadOnly = (bool)newValue;
            }
        }
    }
}
