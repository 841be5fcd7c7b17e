using Xamarin.Forms;

namespace Belvevel.Helpers
{
    public static class ImageHelper
    {
        /// <summary>
        /// The image source for an image the app ships under that name.
        /// </summary>
        public static ImageSource LoadFromBase64(string name) => ImageSource.FromFile(name);
    }
}
