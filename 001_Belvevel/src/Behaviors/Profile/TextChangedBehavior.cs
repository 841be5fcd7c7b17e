using System;
using Belvevel.Views.Profile;
using Xamarin.Forms;

namespace Belvevel.Behaviors.Profile
{
    /// <summary>
    /// LoginPage's TextChangedBehavior class.
    /// </summary>
    public partial class TextChangedBehavior : Behavior<Entry>
    {
        #region Overridden Method

        /// <summary>
        /// Called before behavior is attached to the view.
        /// </summary>
        /// <param name="bindable">Attached view as a bindable object.</param>
        protected override void OnAttachedTo(Entry bindable)
        {
            // Same null check as the other behaviors; the handler it hooks is declared in another
            // part of this partial class.
            if (bindable == null)
            {
                throw new ArgumentNullException(nameof(bindable));
            }

            base.OnAttachedTo(bindable);

            // OnEntryTextChanged is not shown in this part; attach and detach must pass the same
            // method so the unhook matches.
            bindable.TextChanged += OnEntryTextChanged;
        }

        /// <summary>
        /// Called before behavior is detached from view.
        /// </summary>
        /// <param name="bindable">Attached view as bindable object.</param>
        protected override void OnDetachingFrom(Entry bindable)
        {
            if (bindable == null)
            {
                throw new ArgumentNullException(nameof(bindable));
            }

            base.OnDetachingFrom(bindable);

            // Unhooking on detach stops the entry from keeping the behavior alive.
            bindable.TextChanged -= OnEntryTextChanged;
        }
        #endregion
    }
}
