using Belvevel.Models.Profile;
using Xamarin.Forms;

namespace Belvevel.Behaviors.Profile
{
    /// <summary>
    /// EditPersonalInfoPage's TextFieldMandatoryFillBehavior class.
    /// </summary>
    public partial class TextFieldMandatoryFillBehavior:Behavior<Entry>
    {
        /// View's Attached event.
        protected override void OnAttachedTo(Entry bindable)
        {
            // This behavior has no null check, so a null view throws on the event hookup instead
            // of as ArgumentNullException.
            base.OnAttachedTo(bindable);
            bindable.TextChanged += OnEntryTextChanged;
        }

        /// <summary>
        /// Ons the detaching from.
        /// </summary>
        /// <param name="bindable">Bindable.</param>
        protected override void OnDetachingFrom(Entry bindable)
        {
            base.OnDetachingFrom(bindable);
            bindable.TextChanged -= OnEntryTextChanged;
        }

        /// <summary>
        /// Results the mandatory setvalue show.
        /// </summary>
        /// <param name="item">Item.</param>
        void Result_Mandatory_SetvalueShow(BindableObject item)
        {
            ResultText = new Label();
            // A throwaway label bound to the entry's BindingContext reads its "ResultValue"
            // property through the binding.
            ResultText = new Label { BindingContext = item.BindingContext };

            // The binding fills Text at once, so the label holds the current ResultValue right
            // after this call.
            ResultText.SetBinding(Label.TextProperty, "ResultValue");
            var resultSetValueForCheck = new Entry
            {
                Text = ResultText.Text
            };
            // When ResultValue is blank the entry text is cleared, whatever the user typed.
            if (string.IsNullOrWhiteSpace(resultSetValueForCheck.Text))
                InputView.Text = null;
        }

        /// <summary>
        /// Ons the entry text changed.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="args">Arguments.</param>
        void OnEntryTextChanged(object sender, TextChangedEventArgs args)
        {
            // InputView is a member of this partial class; the last entry to change is kept there.
            InputView = sender as Entry;

            var itemProprtyValue = InputView as BindableObject;

            Result_Mandatory_SetvalueShow(itemProprtyValue);
        }
    }
}
