using System;
using Xamarin.Forms;

namespace Belvevel.Behaviors.Profile
{
    /// <summary>
    /// CreditCardDetailPage's YearSelectedSelectionChangedBehavior class.
    /// </summary>
    public partial class YearSelectedSelectionChangedBehavior : Behavior<View>
    {
        TapGestureRecognizer tapGestureRecognizer;

        /// <summary>
        /// View's attached event
        /// </summary>
        /// <param name="bindable">Binding Context</param>
        protected override void OnAttachedTo(View bindable)
        {
            if (bindable == null)
            {
               throw new ArgumentNullException(nameof(bindable));
            }
            base.OnAttachedTo(bindable);
            // The command receives the tapped view; detach takes the recognizer off again.
            bindable.GestureRecognizers.Add(tapGestureRecognizer = new TapGestureRecognizer
            {
                NumberOfTapsRequired = 1,
                Command = new Command((parameter) => Command?.Execute(bindable)),
                CommandParameter = CommandParameter == null ? null : CommandParameter
            });
        }

        /// <summary>
        /// View's detached event
        /// </summary>
        /// <param name="bindable">Binding Context</param>
        protected override void OnDetachingFrom(View bindable)
        {
            if (bindable == null)
            {
                throw new ArgumentNullException(nameof(bindable));
            }
            base.OnDetachingFrom(bindable);
            bindable.GestureRecognizers.Remove(tapGestureRecognizer);
        }
    }
}
