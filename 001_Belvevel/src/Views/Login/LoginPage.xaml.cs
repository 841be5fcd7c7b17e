using Belvevel.ViewModels.Login;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace Belvevel.Views.Login
{
    /// <summary>
    /// The first page: email and password, sign up, forgot password and the social logins. It
    /// sits at the bottom of the navigation stack until a login replaces it with the home page.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [Preserve(AllMembers = true)]
    public partial class LoginPage : ContentPage
    {
        public LoginPage()
        {
            InitializeComponent();
            BindingContext = new LoginPageViewModel();
        }
    }
}
