using Xamarin.Forms;

namespace Belvevel.Behaviors.Profile
{
    /// <summary>
    /// TextFieldMandatoryFillBehavior's fields.
    /// </summary>
    public partial class TextFieldMandatoryFillBehavior
    {
        /// The last entry whose text changed.
        Entry InputView;

        /// Label bound to that entry's ResultValue.
        Label ResultText;
    }
}
