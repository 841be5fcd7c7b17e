/*
 * Stores blank input as null: whenever an Entry's text changes to empty or whitespace only, its
 * Text is set to null. Attach and detach add and remove the TextChanged handler.
 */
using System;
using Xamarin.Forms;

namespace Belvevel.Behaviors.Profile
{
    /// <summary>
    /// DocumentUploadingPage's EntryTextTrimBehavior class.
    /// </summary>
    public class EntryTextTrimBehavior : Behavior<Entry>
    {
        /// View's Attached event.
        protected override void OnAttachedTo(Entry bindable)
        {
            if (bindable == null)
            {
                throw new ArgumentNullException(nameof(bindable));
            }

            base.OnAttachedTo(bindable);
            bindable.TextChanged += OnBindableEntryTextChanged;
        }

        /// View's Detached event.
        protected override void OnDetachingFrom(Entry bindable)
        {
            if (bindable == null)
            {
                throw new ArgumentNullException(nameof(bindable));
            }

            base.OnDetachingFrom(bindable);
            bindable.TextChanged -= OnBindableEntryTextChanged;
        }

        /// Event text changed.
        void OnBindableEntryTextChanged(object sender, TextChangedEventArgs args)
        {
            var InputView = sender as Entry;
            if (string.IsNullOrWhiteSpace(InputView.Text))
            {
                // Setting null raises TextChanged again; the check is still true and sets null
                // once more, which equals the current value and so raises no further change.
                InputView.Text = null;
            }
        }
    }
}
