using Xamarin.Forms.Xaml;
using Xamarin.Forms;
using Syncfusion.SfNavigationDrawer.XForms;
namespace Belvevel.Views.Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Styles : ResourceDictionary
    {
        /// <summary>
        /// InitializeComponent loads the styles from the XAML; without it the dictionary stays
        /// empty.
        /// </summary>
        public Styles() => InitializeComponent();
    }
}
