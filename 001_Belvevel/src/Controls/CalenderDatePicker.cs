using Xamarin.Forms;

namespace Belvevel.Controls
{
    /// <summary>
    /// A date picker drawn without its own underline; the platform renderer removes it.
    /// </summary>
    public class CalenderDatePicker : DatePicker
    {
    }
}
