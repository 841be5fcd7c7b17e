using System.IO;
using Xamarin.Forms;

namespace Belvevel.ViewModels.Forms
{
    /// <summary>
    /// Shows the PDF handed over as the page's model (a MemoryStream, wherever its position is).
    /// </summary>
    public class PdfViewerViewModel : BaseViewModel
    {
        private readonly MemoryStream _pdf;
        private Stream _pdfDocumentStream;

        public PdfViewerViewModel(object model)
        {
            _pdf = model as MemoryStream;
            LoadDocumentCommand = new Command(() => PdfDocumentStream = new MemoryStream(_pdf.ToArray()));
        }

        public Command LoadDocumentCommand { get; }

        /// <summary>
        /// Each load gives the viewer a fresh stream of the whole document, read from its start.
        /// </summary>
        public Stream PdfDocumentStream
        {
            get => _pdfDocumentStream;
            set
            {
                _pdfDocumentStream = value;
                OnPropertyChanged(nameof(PdfDocumentStream));
            }
        }
    }
}
