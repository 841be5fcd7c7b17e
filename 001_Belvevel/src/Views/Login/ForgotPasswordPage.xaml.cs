/*
 * Loads the forgot-password page's compiled XAML and binds it to a new
 * ForgotPasswordPageViewModel, so each page owns its own state.
 */
using Belvevel.ViewModels.Login;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace Belvevel.Views.Login
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [Preserve(AllMembers = true)]
    public partial class ForgotPasswordPage : ContentPage
    {
        public ForgotPasswordPage()
        {
            InitializeComponent();
            BindingContext = new ForgotPasswordPageViewModel();
        }
    }
}
