/*
 * Makes any View respond to a single tap by running the behavior's Command with the tapped view
 * itself as argument. Attach creates one TapGestureRecognizer, keeps it in a field and adds it to
 * the view; detach removes that same recognizer.
 */
using System;
using Xamarin.Forms;

namespace Belvevel.Behaviors.Profile
{
    /// <summary>
    /// CheckBoxTapGestureBehavior to CheckBoxTick operation in View
    /// </summary>
    public partial class CheckBoxTapGestureBehavior : Behavior<View>
    {
        /// <summary>
        /// Holds the recognizer added on attach so detach removes the same instance.
        /// </summary>
        TapGestureRecognizer tapGestureRecognizer;

        protected override void OnAttachedTo(View bindable)
        {
            if (bindable == null)
                throw new ArgumentNullException(nameof(bindable));
            base.OnAttachedTo(bindable);

            // CommandParameter is copied once at attach time, but the inner command ignores its
            // parameter and passes the view to Command; a null Command makes the tap do nothing.
            bindable.GestureRecognizers.Add(tapGestureRecognizer = new TapGestureRecognizer
            {
                NumberOfTapsRequired = 1,
                Command = new Command((parameter) => Command?.Execute(bindable)),
                CommandParameter = CommandParameter == null ? null : CommandParameter
            });
        }

        /// <summary>
        /// Detach takes the tap recognizer off the view.
        /// </summary>
        protected override void OnDetachingFrom(View bindable)
        {
            if (bindable == null)
                throw new ArgumentNullException(nameof(bindable));
            base.OnDetachingFrom(bindable);
            bindable.GestureRecognizers.Remove(tapGestureRecognizer);
        }
    }
}
