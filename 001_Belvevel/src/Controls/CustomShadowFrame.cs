using Xamarin.Forms;

namespace Belvevel.Controls
{
    /// <summary>
    /// The card frame of the form pages; the platform draws its shadow.
    /// </summary>
    public class CustomShadowFrame : Frame
    {
    }
}
