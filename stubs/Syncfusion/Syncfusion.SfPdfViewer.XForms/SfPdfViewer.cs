// Stand-in for Syncfusion.SfPdfViewer.XForms.SfPdfViewer and its Toolbar settings (package
// Syncfusion.SfPdfViewer.XForms): it keeps InputFileStream and shows the PDF's text, read with
// PdfPig, in a Label. No toolbar is drawn.
using System.IO;
using System.Linq;
using UglyToad.PdfPig;
using UglyToad.PdfPig.DocumentLayoutAnalysis.TextExtractor;
using Xamarin.Forms;

namespace Syncfusion.SfPdfViewer.XForms
{
    public class SfPdfViewer : ContentView
    {
        public static readonly BindableProperty InputFileStreamProperty =
            BindableProperty.Create(nameof(InputFileStream), typeof(Stream), typeof(SfPdfViewer),
                propertyChanged: (b, o, n) => ((SfPdfViewer)b).ShowText((Stream)n));

        readonly Label label = new Label();

        public SfPdfViewer() => Content = label;

        public Stream InputFileStream { get => (Stream)GetValue(InputFileStreamProperty); set => SetValue(InputFileStreamProperty, value); }

        public Toolbar Toolbar { get; set; } = new Toolbar();

        void ShowText(Stream stream)
        {
            if (stream == null)
            {
                label.Text = null;
                return;
            }
            var bytes = new MemoryStream();
            if (stream.CanSeek)
                stream.Position = 0;
            stream.CopyTo(bytes);
            using (var document = PdfDocument.Open(bytes.ToArray()))
                label.Text = string.Join("\n", document.GetPages().Select(page => ContentOrderTextExtractor.GetText(page, true)));
        }
    }

    public class Toolbar
    {
        public bool Enabled { get; set; } = true;

        // The stand-in draws no toolbar, so there is no item to hide or show.
        public void SetToolbarItemVisibility(string item, bool visible) { }
    }
}
