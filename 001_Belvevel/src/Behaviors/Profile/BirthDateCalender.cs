/*
 * Attaches to a DatePicker and subscribes a handler to its PropertyChanged event, which fires for
 * any bindable property change on the picker, not only the date. Detaching removes that
 * subscription.
 */
using System;
using System.ComponentModel;
using Xamarin.Forms;

namespace Belvevel.Behaviors.Profile
{
    /// <summary>
    /// EditPersonalInfoPage's BirthDateCalender class.
    /// </summary>
    public class BirthDateCalender : Behavior<DatePicker>
    {
        /// View Attached event.
        protected override void OnAttachedTo(DatePicker bindable)
        {
            // A null view is rejected before the base call, so the subscription below always has a
            // target.
            if (bindable == null)
                throw new ArgumentNullException(nameof(bindable));
            base.OnAttachedTo(bindable);
            bindable.PropertyChanged += OnEntryTextChanged;
        }

        /// View Detached event.
        protected override void OnDetachingFrom(DatePicker bindable)
        {
            if (bindable == null)
                throw new ArgumentNullException(nameof(bindable));
            base.OnDetachingFrom(bindable);
            // Removing the handler that attach added stops the picker from holding a reference to
            // this behavior after detach.
            bindable.PropertyChanged -= OnEntryTextChanged;
        }

        /// Event date selected.
        void OnEntryTextChanged(object sender, PropertyChangedEventArgs args)
        {

        }
    }
}
