// Stand-in for Xamarin.FFImageLoading.Forms (FFImageLoading.Forms.CachedImage) and
// Xamarin.FFImageLoading.Transformations (CircleTransformation): CachedImage is a plain Image that
// also holds a loading placeholder and a list of transformations, which it does not apply.
using System.Collections.Generic;
using FFImageLoading.Work;
using Xamarin.Forms;

namespace FFImageLoading.Work
{
    public interface ITransformation { }
}

namespace FFImageLoading.Transformations
{
    public class CircleTransformation : ITransformation { }
}

namespace FFImageLoading.Forms
{
    public class CachedImage : Image
    {
        public ImageSource LoadingPlaceholder { get; set; }
        public List<ITransformation> Transformations { get; } = new List<ITransformation>();
    }
}
