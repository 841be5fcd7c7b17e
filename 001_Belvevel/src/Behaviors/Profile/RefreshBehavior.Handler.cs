using System;
using Xamarin.Forms;

namespace Belvevel.Behaviors.Profile
{
    /// <summary>
    /// RefreshBehavior's binding context handler.
    /// </summary>
    public partial class RefreshBehavior
    {
        /// The behavior takes the view's new binding context, so bindings set on it follow the view's data.
        void OnBindingContextChanged(object sender, EventArgs e)
        {
            BindingContext = (sender as BindableObject)?.BindingContext;
        }
    }
}
