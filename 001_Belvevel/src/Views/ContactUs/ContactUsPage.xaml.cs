using Belvevel.ViewModels.ContactUs;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace Belvevel.Views.ContactUs
{
    /// <summary>
    /// Loaded into the home page by the menu's Contact Us row (HomePage.LoadPage builds it without
    /// arguments).
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [Preserve(AllMembers = true)]
    public partial class ContactUsPage : ContentPage
    {
        public ContactUsPage()
        {
            InitializeComponent();
            BindingContext = new ContactUsViewModel();
        }
    }
}
