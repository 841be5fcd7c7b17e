using Belvevel.ViewModels.AboutUs;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace Belvevel.Views.AboutUs
{
    /// <summary>
    /// Loaded into the home page by the menu's About Us row (HomePage.LoadPage builds it without
    /// arguments).
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [Preserve(AllMembers = true)]
    public partial class AboutUsWithCardsPage : ContentPage
    {
        public AboutUsWithCardsPage()
        {
            InitializeComponent();
            BindingContext = new AboutUsViewModel();
        }
    }
}
