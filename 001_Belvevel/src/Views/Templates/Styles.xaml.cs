using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Belvevel.Views.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Styles : ResourceDictionary
    {
        public Styles()
        {
            // Loads the XAML; FontIcons, Belvevel and Montserrat-Regular must already resolve
            // here.
            InitializeComponent();
        }
    }
}
