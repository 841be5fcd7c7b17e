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

        public float IsReadOnly
        {
            get { return Convert.ToSingle(GetValue(IsReadOnlyProperty)); }
            // Any nonzero value stores true and zero stores false; the getter reads it back as 1
            // or 0.
            set { SetValue(IsReadOnlyProperty, value != 0); }
        }

        public CurrencyEntryTemplate() 
        {
            InitializeComponent ();
        }

        static void OnIsReadOnlyPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // Does nothing until InitializeComponent has assigned numericEntry.
            BorderlessEntry entry = (bindable as CurrencyEntryTemplate)?.numericEntry;
            if (entry != null)
            {
                entry.IsReadOnly = (bool)newValue;
            }
        }
    }
}
