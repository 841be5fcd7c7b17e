/*
 * Hosts a PDF viewer control bound to a view model built from the passed model, hides its save,
 * bookmark and annotation toolbar items, and loads the document whenever the page appears.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Belvevel.ViewModels.Forms;


namespace Belvevel.Views.Forms
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PdfViewerPage : ContentPage
    {
        PdfViewerViewModel viewModel;

        public PdfViewerPage(object model)
        {
            InitializeComponent();
            BindingContext = viewModel = new PdfViewerViewModel(model);
            pdfViewerControl.Toolbar.SetToolbarItemVisibility("save", false);
            pdfViewerControl.Toolbar.SetToolbarItemVisibility("bookmark", false);
            pdfViewerControl.Toolbar.SetToolbarItemVisibility("annotation", false);
        }

        protected override void OnAppearing()
        {
            // This runs on every appearance, not only the first, so coming back to the page loads
            // the document again.
            viewModel.LoadDocumentCommand.Execute(null);
            base.OnAppearing();
        }
    }
}
