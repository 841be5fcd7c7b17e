/*
 * Keeps the form field linked to a phone number Entry in step with its text, writing the raw text
 * on each change and null when the text is blank. No format check is made here, so any characters
 * typed reach the field value.
 */
using System;
using Belvevel.Views.Profile;
using Xamarin.Forms;

namespace Belvevel.Behaviors.Profile
{
    /// <summary>
    /// EditPersonalInfoPage's PhonenumberFillTextChangedBehavior class.
    /// </summary>
    public class PhonenumberFillTextChangedBehavior:Behavior<Entry>
    {
        /// View's Attached event.
        protected override void OnAttachedTo(Entry bindable)
        {
            if (bindable == null)
                throw new ArgumentNullException(nameof(bindable));

            base.OnAttachedTo(bindable);
            bindable.TextChanged += OnEntryTextChanged;

        }

        /// View's Detached event.
        protected override void OnDetachingFrom(Entry bindable)
        {
            if (bindable == null)
                throw new ArgumentNullException(nameof(bindable));

            base.OnDetachingFrom(bindable);
            // Detach removes the handler so the Entry stops updating the field.
            bindable.TextChanged -= OnEntryTextChanged;
        }

        /// Event text changed.
        void OnEntryTextChanged(object sender, TextChangedEventArgs args)
        {
            var PhoneNumberField = sender as Entry;

            BaseContentPage Page = new BaseContentPage();
            // GetFormField is called on a BaseContentPage created for this one lookup.
            var formField = Page.GetFormField(PhoneNumberField);

            formField.FormFieldValue = PhoneNumberField.Text;

            // The text is stored first and then overwritten with null for empty or whitespace
            // input, so a cleared entry leaves null, not "".
            if (string.IsNullOrWhiteSpace(PhoneNumberField.Text))
            {
                formField.FormFieldValue = null;
            }

        }
    }
}
