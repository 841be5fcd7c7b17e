/*
 * Strips hyphens from a MaskedEntry as the user types: whenever the text is non-blank and contains
 * "-", it is replaced with the same text without hyphens.
 */
using System;
using Belvevel.Controls;
using Xamarin.Forms;

namespace Belvevel.Behaviors.Profile
{
    /// <summary>
    /// BussinessPhoneNumber in EditPersonalInfoPage's Behavior class.
    /// </summary>
    public class MobileNumberMaskedEntryBehavior : Behavior<MaskedEntry>
    {
        /// View Attached event.
        protected override void OnAttachedTo (MaskedEntry bindable)
		{
			if(bindable == null)
				throw new ArgumentNullException(nameof(bindable));
			base.OnAttachedTo (bindable);
			bindable.TextChanged += OnEntryTextChanged;
		}

        /// View Detached event.
        protected override void OnDetachingFrom (MaskedEntry bindable)
		{
			if (bindable == null) 
				throw new ArgumentNullException (nameof (bindable));

			base.OnDetachingFrom (bindable);
			bindable.TextChanged -= OnEntryTextChanged;
		}

        /// Event text changed.
        void OnEntryTextChanged (object sender, TextChangedEventArgs args)
		{
			var InputView = sender as MaskedEntry;
			// Blank or null text is left alone, so Contains is never called on null.
			if (!string.IsNullOrWhiteSpace (InputView.Text)) 
			{
				var CurrentValue = InputView.Text;
				// Writing the new text raises TextChanged again, but it has no hyphen, so the
				// second pass changes nothing; "555-1234" becomes "5551234".
				if (InputView.Text.Contains ("-"))
					InputView.Text = CurrentValue.Replace ("-", "");
			}
		}
	}
}
