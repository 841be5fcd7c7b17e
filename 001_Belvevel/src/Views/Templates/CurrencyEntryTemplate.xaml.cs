/*
 * A XAML template with a bindable IsReadOnly flag, false by default, that is copied to its
 * numericEntry child each time the flag's value changes.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Belvevel.Controls;

namespace Belvevel.Views.Templates

{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CurrencyEntryTemplate : TemplateBase
    {
        public static readonly BindableProperty IsReadOnlyProperty = BindableProperty.Create("IsReadOnly", typeof(bool), typeof(DecimalEntryTemplate), false, propertyChanged: OnIsReadOnlyPropertyChanged);

        public bool IsReadOnly
        {
            get { return (bool)GetValue(IsReadOnlyProperty); }
            set { SetValue(IsReadOnlyProperty, value); }
        }

        public CurrencyEntryTemplate() 
        {
            InitializeComponent ();
        }

        static void OnIsReadOnlyPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // The as-cast and null-conditional give null when the bindable is not this template or
            // numericEntry is unset, so the assignment is skipped instead of throwing.
            BorderlessEntry entry = (bindable as CurrencyEntryTemplate)?.numericEntry;
            if (entry != null)
            {
                entry.IsReadOnly = (bool)newValue;
            }
        }
    }
}
