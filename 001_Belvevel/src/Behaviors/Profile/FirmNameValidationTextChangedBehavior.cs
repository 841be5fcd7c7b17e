/*
 * Restricts a BorderlessEntry to letters, digits, underscore and hyphen. Each text change is
 * checked against that set, and a rejected change is undone by restoring the previous text. Spaces
 * and dots are not in the set, so "Acme Co" is refused at the space.
 */
using System;
using System.Text.RegularExpressions;
using Belvevel.Controls;
using Xamarin.Forms;

namespace Belvevel.Behaviors.Profile
{
    /// <summary>
    /// EditProfessionalInfoPage's FirmNameValidationTextChangedBehavior class.
    /// </summary>
    public class FirmNameValidationTextChangedBehavior : Behavior<BorderlessEntry>
    {
        /// View's Attached event.
        protected override void OnAttachedTo(BorderlessEntry bindable)
        {
            if (bindable == null)
            {
                throw new ArgumentNullException(nameof(bindable));
            }

            base.OnAttachedTo(bindable);
            bindable.TextChanged += OnEntryTextChanged;
        }

        /// View's Detached event.
        protected override void OnDetachingFrom(BorderlessEntry bindable)
        {
            if (bindable == null)
            {
                throw new ArgumentNullException(nameof(bindable));
            }

            base.OnDetachingFrom(bindable);
            bindable.TextChanged -= OnEntryTextChanged;
        }

        /// Event text changed.
        void OnEntryTextChanged(object sender, TextChangedEventArgs args)
        {
            BorderlessEntry Entry = sender as BorderlessEntry;
            // The pattern is anchored at both ends and uses *, so an empty string matches and is
            // allowed.
            var regexItem = new Regex("^[a-zA-Z0-9_-]*$");
            if (!regexItem.IsMatch(Entry.Text))
            {
                // Restoring the old text fires TextChanged again with text that passes the check.
                Entry.Text = args.OldTextValue;
            }
        }
    }
}
