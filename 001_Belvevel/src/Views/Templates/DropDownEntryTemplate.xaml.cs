/*
 * Declares a XAML-compiled template with a bindable IsReadOnly flag, whose change callback passes
 * the new value on when the bindable is a BorderlessEntry.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Syncfusion.XForms.ComboBox;
using Belvevel.Controls;

namespace Belvevel.Views.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DropDownEntryTemplate : TemplateBase
    {
        /// <summary>
        /// Defaults to false, and the callback fires only when the stored value changes.
        /// </summary>
        public static readonly BindableProperty IsReadOnlyProperty =
            BindableProperty.Create(nameof(IsReadOnly), typeof(bool), typeof(DropDownEntryTemplate), false, BindingMode.Default, null, OnIsReadOnlyPropertyChanged, null, null);

        public bool IsReadOnly { get => (bool)GetValue(IsReadOnlyProperty); set => SetValue(IsReadOnlyProperty, value); }

        public DropDownEntryTemplate()
        {
            InitializeComponent();

            // Subscribed in the constructor, so every later binding context change of this
            // instance reaches the handler.
            BindingContextChanged += OnBindingContextChanged;
        }

        private void OnBindingContextChanged(object sender, EventArgs e)
        {
            var qwe = this.ParentBindingContext;
        }

        private static void OnIsReadOnlyPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // Any bindable that is not a BorderlessEntry is left unchanged.
            if (bindable is BorderlessEntry entry)
                entry.IsReadOnly = (bool)newValue;
        }
    }
}
