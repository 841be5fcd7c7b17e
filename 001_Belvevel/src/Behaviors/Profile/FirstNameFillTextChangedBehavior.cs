/*
 * Copies an Entry's text into its form field on every change, storing null instead of empty or
 * whitespace text. The handler is subscribed on attach and removed on detach.
 */
using System;
using Belvevel.Views.Profile;
using Xamarin.Forms;

namespace Belvevel.Behaviors.Profile
{
    /// <summary>
    /// EditPersonalInfoPage's FirstNameFillTextChangedBehavior class.
    /// </summary>
    public class FirstNameFillTextChangedBehavior:Behavior<Entry>
    {   
        /// View's Attached event.
        protected override void OnAttachedTo(Entry bindable)
        {
            if (bindable == null)
                throw new ArgumentNullException(nameof(bindable));
            base.OnAttachedTo(bindable);
            bindable.TextChanged += OnEntryTextChanged;
        }

        /// Event Text changed.
        void OnEntryTextChanged(object sender, TextChangedEventArgs args)
        {
            var FirstNameField = sender as Entry;
            BaseContentPage Page = new BaseContentPage();
            // A new BaseContentPage is created each time only to call GetFormField with this
            // Entry; the field it returns is written directly.
            var formField = Page.GetFormField(FirstNameField);

            formField.FormFieldValue = FirstNameField.Text;
            // For "Ann" the field holds "Ann"; for " " it briefly holds " " and is then set to
            // null.
            if (string.IsNullOrWhiteSpace(FirstNameField.Text))
            {
                formField.FormFieldValue = null;
            }
        }

        /// <summary>
        /// Ons the detaching from.
        /// </summary>
        /// <param name="bindable">Bindable.</param>
        protected override void OnDetachingFrom(Entry bindable)
        {
            if (bindable == null)
                throw new ArgumentNullException(nameof(bindable));
            // Once the handler is removed, text changes no longer reach the form field.
            base.OnDetachingFrom(bindable);
            bindable.TextChanged -= OnEntryTextChanged;
        }
    }
}
