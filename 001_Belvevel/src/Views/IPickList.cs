/*
 * Lets a view serve as a pick list that runs a given command on selection.
 */
using Xamarin.Forms;

namespace Belvevel.Views
{
    public interface IPickList
    {
        object SelectedItem { get; }

        void SetPickListModeCommand(Command itemSelectedCommand);
    }
}
