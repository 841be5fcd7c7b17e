/*
 * Shows a signature page whose view model is built from the passed-in model, reloads any saved
 * signature each time it appears, and blocks back-button navigation.
 */
using Belvevel.ViewModels.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Belvevel.Views.Forms
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SignaturePage : ContentPage
    {
        public SignaturePage(object model)
        {
            InitializeComponent();

            BindingContext = new SignatureViewModel(model);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            var vm = BindingContext as SignatureViewModel;
            // Only loads the stored vector signature when the view model reports one exists.
            if (vm.HasSavedSignature)
            {
                vm.LoadVectorCommand.Execute(null);
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
        }

        protected override bool OnBackButtonPressed()
        {
            var viewmodel = BindingContext;
            // Returning true marks the back press as handled, so the page stays open.
            return true;
        }
    }
}
