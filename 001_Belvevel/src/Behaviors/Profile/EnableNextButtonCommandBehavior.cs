/*
 * Adds a single-tap recognizer to a View that forwards taps to the behavior's Command. Here the
 * argument passed on is the recognizer's CommandParameter, not the view. Detach removes the
 * recognizer stored in the field.
 */
using System;
using Xamarin.Forms;

namespace Belvevel.Behaviors.Profile
{
    /// <summary>
    /// Enable NextButton Behavior used in DocumentUploading Page and AddCreditCard Page
    /// </summary>
    public partial class EnableNextButtonCommandBehavior:Behavior<View>
    {
        /// <summary>
        /// Kept so detach removes the exact recognizer that attach added.
        /// </summary>
        TapGestureRecognizer tapGestureRecognizer;

        /// <summary>
        /// OnAttachedTo
        /// </summary>
        /// <param name="bindable"></param>
        protected override void OnAttachedTo(View bindable)
        {
            if (bindable == null)
                throw new ArgumentNullException(nameof(bindable));

            base.OnAttachedTo(bindable);

            // CommandParameter is read only once, here, so later changes to the behavior's value
            // do not reach the recognizer; a null Command makes the tap do nothing.
            bindable.GestureRecognizers.Add(tapGestureRecognizer = new TapGestureRecognizer
            {
                NumberOfTapsRequired = 1,
                Command = new Command((parameter) => Command?.Execute(parameter)),
                CommandParameter = CommandParameter == null ? null : CommandParameter
            });
        }

        /// <summary>
        /// OnDetachingFrom
        /// </summary>
        /// <param name="bindable"></param>
        protected override void OnDetachingFrom(View bindable)
        {
            if (bindable == null)
                throw new ArgumentNullException(nameof(bindable));
            base.OnDetachingFrom(bindable);
            bindable.GestureRecognizers.Remove(tapGestureRecognizer);
        }
    }
}
