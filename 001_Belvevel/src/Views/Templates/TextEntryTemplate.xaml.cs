/*
 * A Xamarin.Forms template view with a bindable read-only flag that it copies onto its inner text
 * entry each time the flag changes.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Belvevel.Views.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TextEntryTemplate : TemplateBase
    {
        public TextEntryTemplate()
        {
            InitializeComponent();
        }



        /// <summary>
        /// The default is false, and the callback runs only when a new value differs from the
        /// current one.
        /// </summary>
        public static readonly BindableProperty IsReadOnlyProperty =
            BindableProperty.Create(nameof(IsReadOnly), typeof(bool), typeof(TextEntryTemplate), false, 
                propertyChanged: OnIsReadOnlyPropertyChanged);


        public bool IsReadOnly
        {
            get => (bool)GetValue(IsReadOnlyProperty);
            set => SetValue(IsReadOnlyProperty, value);
        }


        static void OnIsReadOnlyPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // If the inner entry is not assigned yet, the new value is not copied to it.
            if (bindable is TextEntryTemplate template && template.textEntry != null)
                template.textEntry.IsReadOnly = (bool)newValue;
        }
        





    }
}
