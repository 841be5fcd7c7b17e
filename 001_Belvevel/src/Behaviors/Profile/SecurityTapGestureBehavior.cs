using System;
using Xamarin.Forms;

namespace Belvevel.Behaviors.Profile
{
    public partial class SecurityTapGestureBehavior : Behavior<View>
    {
        TapGestureRecognizer tapGestureRecognizer;

        /// <summary>
        /// Binds the tap gesture to the view.
        /// </summary>
        /// <param name="bindable">As bindable.</param>
        protected override void OnAttachedTo(View bindable)
        {
            if (bindable == null)
                throw new ArgumentNullException(nameof(bindable));
            base.OnAttachedTo(bindable);
            // The tap recognizer added here is taken off again on detach, so attaching again does
            // not leave a second one behind.
            bindable.GestureRecognizers.Add(tapGestureRecognizer = new TapGestureRecognizer
            {
                NumberOfTapsRequired = 1,
                Command = new Command((parameter) => Command?.Execute(parameter==null?null:parameter)),
                CommandParameter = CommandParameter == null ? null : CommandParameter
            });

        }

        /// <summary>
        /// Detaches the behavior from the view.
        /// </summary>
        /// <param name="bindable">As bindable.</param>
        protected override void OnDetachingFrom(View bindable)
        {
            // Detach takes off the tap recognizer added on attach.
            if (bindable == null)
                throw new ArgumentNullException(nameof(bindable));
            base.OnDetachingFrom(bindable);
            bindable.GestureRecognizers.Remove(tapGestureRecognizer);
        }

    }
}
