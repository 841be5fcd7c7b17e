using Belvevel.Models.Profile;
using Xamarin.Forms;

namespace Belvevel.Views.Profile
{
    /// <summary>
    /// Base page of the profile forms.
    /// </summary>
    public class BaseContentPage : ContentPage
    {
        /// The form field an entry edits is its binding context.
        public FormField GetFormField(Entry entry) => entry.BindingContext as FormField;
    }
}
