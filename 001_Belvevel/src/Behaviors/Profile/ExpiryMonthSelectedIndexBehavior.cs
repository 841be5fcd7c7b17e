using System;
using Xamarin.Forms;

namespace Belvevel.Behaviors.Profile
{
    /// <summary>
    /// ExpiryMonthSelectedIndexBehavior class.
    /// </summary>
    public partial class ExpiryMonthSelectedIndexBehavior : Behavior<View>
    {
        TapGestureRecognizer tapGestureRecognizer;

        /// <summary>
        /// View's attached event.
        /// </summary>
        /// <param name="bindable">Binding Context</param>
        protected override void OnAttachedTo(View bindable)
        {
            if (bindable == null)
            {
               throw new ArgumentNullException(nameof(bindable));
            }
            base.OnAttachedTo(bindable);
            // The command is passed the tapped view; CommandParameter is copied onto the
            // recognizer but the lambda ignores it.
            bindable.GestureRecognizers.Add(tapGestureRecognizer = new TapGestureRecognizer
            {
                NumberOfTapsRequired = 1,
                Command = new Command((parameter) => Command?.Execute(bindable)),
                CommandParameter = CommandParameter == null ? null : CommandParameter
            });
        }

        /// <summary>
        /// View's Detached event
        /// </summary>
        /// <param name="bindable">Binding Context</param>
        protected override void OnDetachingFrom(View bindable)
        {
            // The tap recognizer is removed here, so re-attaching does not add a second one.
            if (bindable == null)
            {
                throw new ArgumentNullException(nameof(bindable));
            }
            base.OnDetachingFrom(bindable);
            bindable.GestureRecognizers.Remove(tapGestureRecognizer);
        }
    }
}
