/*
 * Keeps a form field's value in step with an Entry. On each text change it looks up the field for
 * that Entry and copies the text into it, storing null when the text is empty or whitespace.
 * Attach subscribes the handler and detach unsubscribes it.
 */
using System;
using Belvevel.Views.Profile;
using Xamarin.Forms;

namespace Belvevel.Behaviors.Profile
{
    /// <summary>
    /// EditPersonalInfoPage's AddressFillTextChangedBehavior class.
    /// </summary>
    public class AddressFillTextChangedBehavior:Behavior<Entry>
    {
        /// Page Attached event.
        protected override void OnAttachedTo(Entry bindable)
        {
            if (bindable == null)
                throw new ArgumentNullException(nameof(bindable));
            base.OnAttachedTo(bindable);
            bindable.TextChanged += OnEntryTextChanged;
        }

        /// Page Detached event.
        protected override void OnDetachingFrom(Entry bindable)
        {
            if (bindable == null)
                throw new ArgumentNullException(nameof(bindable));

            base.OnDetachingFrom(bindable);
            bindable.TextChanged -= OnEntryTextChanged;
        }

        /// Event Text changed.
        void OnEntryTextChanged(object sender, TextChangedEventArgs args)
        {
            var AddressField = sender as Entry;
            BaseContentPage Page = new BaseContentPage();
            // The field is found by passing the Entry to GetFormField on a fresh BaseContentPage
            // created for each change.
            var formField = Page.GetFormField(AddressField);

            formField.FormFieldValue= AddressField.Text;

            // Whitespace-only text such as "  " is first stored and then replaced with null, so
            // the field never keeps blank text.
            if (string.IsNullOrWhiteSpace(AddressField.Text))
            {
                formField.FormFieldValue = null;
            }
        }
    }
}
