using Belvevel.Views.Profile;
using Xamarin.Forms;

namespace Belvevel.Behaviors.Profile
{
    /// <summary>
    /// TextChangedBehavior's text changed handler.
    /// </summary>
    public partial class TextChangedBehavior
    {
        /// Event text changed: the text goes to the entry's form field; blank text is stored as null.
        void OnEntryTextChanged(object sender, TextChangedEventArgs args)
        {
            var entry = sender as Entry;
            var formField = new BaseContentPage().GetFormField(entry);
            formField.FormFieldValue = string.IsNullOrWhiteSpace(entry.Text) ? null : entry.Text;
        }
    }
}
