using System;
using Xamarin.Forms;

namespace Belvevel.Behaviors.Profile
{
    /// <summary>
    /// ArticleDetailPage's RefreshBehavior class.
    /// </summary>
    public partial class RefreshBehavior : Behavior<View>
    {
        #region Overridden Methods

        /// <summary>
        /// Called before behavior is attached to the view.
        /// </summary>
        /// <param name="bindable">Attached view as a bindable object.</param>
        protected override void OnAttachedTo(View bindable)
        {
            // Attaching without a view is a caller error and fails at once rather than later in
            // the event hookup.
            if (bindable == null)
            {
                throw new ArgumentNullException(nameof(bindable));
            }

            base.OnAttachedTo(bindable);
            // OnBindingContextChanged is declared in another part of this partial class; the
            // handler runs each time the view gets a new binding context.
            bindable.BindingContextChanged += OnBindingContextChanged;
        }

        /// <summary>
        /// Called before behavior is detached from view.
        /// </summary>
        /// <param name="bindable">Attached view as bindable object.</param>
        protected override void OnDetachingFrom(View bindable)
        {
            if (bindable == null)
            {
                throw new ArgumentNullException(nameof(bindable));
            }

            base.OnDetachingFrom(bindable);
            // Removing the same handler added on attach keeps the view from holding this behavior
            // after it is detached.
            bindable.BindingContextChanged -= OnBindingContextChanged;
        }
        #endregion
    }
}
