using System;
using Xamarin.Forms;

namespace Belvevel.Behaviors.Profile
{
    /// <summary>
    /// For Gesture Functionality for the NoSavedCreditCardButton of CreditCardView 
    /// </summary>
    public partial class NoSavedCreditCardButtonClickedGestureBehavior : Behavior<View>
    {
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

            // The command receives the tapped view itself, not CommandParameter; detach takes the
            // recognizer off.
            bindable.GestureRecognizers.Add(tapGestureRecognizer = new TapGestureRecognizer
            {
                NumberOfTapsRequired = 1,
                Command = new Command((parameter) => Command?.Execute(bindable)),
                CommandParameter = CommandParameter == null ? null : CommandParameter
            });
        }

        /// <summary>
        /// OnDetachinFrom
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
