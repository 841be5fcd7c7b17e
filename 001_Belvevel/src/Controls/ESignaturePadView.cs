using SignaturePad.Forms;

namespace Belvevel.Controls
{
    /// <summary>
    /// The client's e-signature pad: SignaturePad.Forms' pad as the project's own control.
    /// </summary>
    public class ESignaturePadView : SignaturePadView
    {
    }
}
