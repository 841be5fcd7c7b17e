/*
 * Limits an Entry to letters, digits, dots and hyphens by checking every text change against that
 * set and putting back the previous text when the check fails.
 */
using System;
using System.Text.RegularExpressions;
using Xamarin.Forms;

namespace Belvevel.Behaviors.Profile
{
    /// <summary>
    /// EditPersonalInfoPage's ZipCodeValidationBehavior class.
    /// </summary>
    public class ZipCodeValidationBehavior:Behavior<Entry>
    {   
        /// View's Attached event.
        protected override void OnAttachedTo(Entry bindable)
        {
            if (bindable == null)
            {
                throw new ArgumentNullException(nameof(bindable));
            }
            base.OnAttachedTo(bindable);
            bindable.TextChanged += OnEntryTextChanged;
        }

        /// View's Detached event.
        protected override void OnDetachingFrom(Entry bindable)
        {
            if (bindable == null)
            {
                throw new ArgumentNullException(nameof(bindable));
            }
            base.OnDetachingFrom(bindable);
            bindable.TextChanged -= OnEntryTextChanged;
        }

        /// Event Text changed.
        void OnEntryTextChanged(object sender, TextChangedEventArgs args)
        {
            var zipCode = sender as Entry;
            var regexItem = new Regex("^[a-zA-Z0-9.-]*$");
            // Null text is checked as an empty string, which the starred pattern accepts, so
            // clearing the entry is allowed.
            if (!regexItem.IsMatch(zipCode.Text ?? string.Empty))
            {
                // Typing a space after "12" fails the check and restores "12"; that assignment
                // raises TextChanged once more with text that passes.
                zipCode.Text = args.OldTextValue;
            }
        }
    }
}
