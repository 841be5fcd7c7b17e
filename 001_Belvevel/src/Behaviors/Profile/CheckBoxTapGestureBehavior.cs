using System;
using Xamarin.Forms;

namespace Belvevel.Behaviors.Profile
{
    /// <summary>
    /// CheckBoxTapGestureBehavior to CheckBoxTick operation in View
    /// </summary>
    public partial class CheckBoxTapGestureBehavior : Behavior<View>
    {
        protected override void OnAttachedTo(View bindable)
        {
            if (bindable == null)
                throw new ArgumentNullException(nameof(bindable));
            base.OnAttachedTo(bindable);

            // Executes Command with the tapped view as argument, so the handler can find which
            // check box was tapped.
            bindable.GestureRecognizers.Add(new TapGestureRecognizer
            {
                NumberOfTapsRequired = 1,
                Command = new Command((parameter) => Command?.Execute(bindable)),
                CommandParameter = CommandParameter == null ? null : CommandParameter
            });
        }

        /// <summary>
        /// Detach leaves the tap recognizer on the view.
        /// </summary>
        protected override void OnDetachingFrom(View bindable)
        {
            if (bindable == null)
                throw new ArgumentNullException(nameof(bindable));
            base.OnDetachingFrom(bindable);
        }
    }
}
