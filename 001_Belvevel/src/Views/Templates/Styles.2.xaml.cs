using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Belvevel.Views.Templates
{
    [Xamarin.Forms.Internals.Preserve(AllMembers = true)]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Styles : ResourceDictionary
    {
        /// <summary>
        /// Loads the compiled XAML styles; skipping it leaves the dictionary empty.
        /// </summary>
        public Styles()
        {
            InitializeComponent();
        }
    }
}
