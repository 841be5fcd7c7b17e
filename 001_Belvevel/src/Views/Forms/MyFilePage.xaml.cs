/*
 * Code-behind that wraps the given model in a MyFileViewModel, binds it, and forwards button and
 * radial-menu taps to its commands. The list footer is removed when there is no view model or
 * saving is not allowed, and status tracking reloads whenever the page appears.
 */
using Belvevel.ViewModels.Forms;
using Belvevel.Views.Tracking;
using Syncfusion.ListView.XForms;
using Syncfusion.SfRadialMenu.XForms;
using Syncfusion.XForms.Buttons;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Belvevel.Views.Forms
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyFilePage : ContentPage
    {
        protected MyFileViewModel _viewModel;

        public MyFilePage(object model)
        {
                InitializeComponent();

                // A null model leaves the binding context and _viewModel null, so later
                // null-conditional calls do nothing.
                BindingContext = _viewModel = (model != null ? new MyFileViewModel(model) : null);
                // CanExecute is checked once here, so the footer stays removed even if saving
                // later becomes possible.
                if (_viewModel == null || !_viewModel.SaveCommand.CanExecute(null))
                {
                    this.listView.FooterTemplate = null;
                }
        }

        private void ViewPdfButtonClicked(object sender, EventArgs e)
        {
            // Taps do nothing unless the binding context is a CustomFieldListViewModel whose
            // command allows execution.
            if (BindingContext is CustomFieldListViewModel viewModel && viewModel.ViewPdfCommand.CanExecute(null))
            {
                viewModel.ViewPdfCommand.Execute(null);
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            _viewModel?.ReloadStatusTrackingCommand.Execute(null);
        }

        private void SaveButtonClicked(object sender, EventArgs e)
        {

            if (BindingContext is CustomFieldListViewModel viewModel && viewModel.SaveCommand.CanExecute(null))
            {
                viewModel.SaveCommand.Execute(null);
            }
        }

        private void OnApproveMyFileRadialMenuItemTapped(object sender, Syncfusion.SfRadialMenu.XForms.ItemTappedEventArgs e)
        {
            // The menu closes even when no view model exists.
            this.radialMenu.Close();
            _viewModel?.ApproveMyFileCommand.Execute(null);
        }
    }
}
