using System;
using System.IO;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Belvevel.Views.Templates
{
    /// <summary>
    /// check box entry template.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CheckBoxEntryTemplate : TemplateBase
    {
        /// <summary>
        /// initializes a new instance of the <see cref="CheckBoxEntryTemplate"/> class.
        /// </summary>
        public CheckBoxEntryTemplate()
        {
            this.InitializeComponent();
            this.BindingContextChanged += this.OnBindingContextChanged;
            // Subscribed only after InitializeComponent, because radioGroup is created there.
            this.radioGroup.CheckedChanged += this.RadioGroupCheckedChanged;
        }

        #region bindableproperties

        /// <summary>
        /// registers bindable property of is read only.
        /// </summary>
        public static readonly BindableProperty IsReadOnlyProperty =
            BindableProperty.Create("IsReadOnly", typeof(bool), typeof(CheckBoxEntryTemplate), default(bool), propertyChanged: OnIsReadOnlyPropertyChanged);

        /// <summary>
        /// gets or sets a value indicating whether is read only of check box entry template.
        /// </summary>
        public bool IsReadOnly
        {
            get { return (bool)GetValue(IsReadOnlyProperty); }
            set { SetValue(IsReadOnlyProperty, value); }
        }

        /// <summary>
        /// method will invoke when property changed event is called.
        /// </summary>
        /// <param name="bindable">this is bindable for class name is inherit using xamarin</param>
        /// <param name="oldValue">this is old value of is read only property</param>
        /// <param name="newValue">this is new value of is read only property</param>
        private static void OnIsReadOnlyPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as CheckBoxEntryTemplate).radioGroup.IsEnabled = !(bool)newValue;
        }
        #endregion

        #region eventhandlers

        /// <summary>
        /// method will be called when radio group checked change is happen.
        /// </summary>
        /// <param name="sender">typically this is object whose event raised.</param>
        /// <param name="e">value that has been modified</param>
        private void RadioGroupCheckedChanged(object sender, Syncfusion.XForms.Buttons.CheckedChangedEventArgs e)
        {
            // The button's display text ("Yes" or "No") becomes the stored answer, so the saved
            // value depends on the Text set in the XAML.
            var sfRadioButton = e.CurrentItem;
            (this.BindingContext as Models.CustomField).Value = sfRadioButton.Text;
        }

        /// <summary>
        /// method will be called when binding context property changed event is called.
        /// </summary>
        /// <param name="sender">typically this is object whose event raised.</param>
        /// <param name="e">value that has been modified</param>
        private void OnBindingContextChanged(object sender, EventArgs e)
        {
            var parent = this.ParentBindingContext;
            var customField = this.BindingContext as Models.CustomField;
            // A null or empty answer leaves both buttons as they are, so nothing is pre-selected
            // for a field without a saved value.
            if (!string.IsNullOrEmpty(customField.Value))
            {
                // Case-insensitive, so "YES" or "yes" selects Yes. Any other non-empty value, such
                // as "No", "n" or "maybe", selects No.
                if (customField.Value.ToLower() == "yes")
                {
                    // Setting IsChecked here can raise CheckedChanged, which writes the button's
                    // Text back to Value. A saved "YES" may therefore be rewritten as "Yes".
                    this.radioButtonYes.IsChecked = true;
                    this.radioButtonNo.IsChecked = false;
                }
                else
                {
                    // Setting both buttons keeps the pair consistent whichever one was checked for
                    // a previous binding context.
                    this.radioButtonYes.IsChecked = false;
                    this.radioButtonNo.IsChecked = true;
                }
            }
        }
        #endregion
    }
}
