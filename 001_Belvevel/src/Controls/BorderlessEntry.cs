using Xamarin.Forms;

namespace Belvevel.Controls
{
    /// <summary>
    /// An entry drawn without its own underline or border; the platform renderer removes them.
    /// </summary>
    public class BorderlessEntry : Entry
    {
    }
}
