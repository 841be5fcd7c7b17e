using Xamarin.Forms;

namespace Belvevel.Controls
{
    /// <summary>
    /// Entry for phone numbers; MobileNumberMaskedEntryBehavior strips its hyphens.
    /// </summary>
    public class MaskedEntry : Entry
    {
    }
}
