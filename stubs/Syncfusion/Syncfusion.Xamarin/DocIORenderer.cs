// Stand-in for Syncfusion.DocIORenderer, Syncfusion.Pdf and Syncfusion.OfficeChart: a plain renderer
// that writes the Word document's paragraphs as text, one line each, into a PDF made with PdfPig.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Syncfusion.DocIO.DLS;
using Syncfusion.OfficeChart;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Fonts.Standard14Fonts;
using UglyToad.PdfPig.Writer;

namespace Syncfusion.OfficeChart
{
    public enum ExportImageFormat { Png, Jpeg }

    public class ChartRenderingOptions
    {
        public ExportImageFormat ImageFormat { get; set; }
    }
}

namespace Syncfusion.DocIORenderer
{
    public class DocIORendererSettings
    {
        public ChartRenderingOptions ChartRenderingOptions { get; } = new ChartRenderingOptions();
    }

    public class DocIORenderer : IDisposable
    {
        const double FontSize = 11, LineHeight = 14, Margin = 50;
        const int LineLength = 90;

        /// <summary>
        /// ConvertToPDF never reads these settings, including the chart image format, while the
        /// library uses these options when it renders charts.
        /// </summary>
        public DocIORendererSettings Settings { get; } = new DocIORendererSettings();

        public Syncfusion.Pdf.PdfDocument ConvertToPDF(WordDocument document)
        {
            using (var builder = new PdfDocumentBuilder())
            {
                var font = builder.AddStandard14Font(Standard14Font.Helvetica);
                PdfPageBuilder page = null;
                var y = 0d;
                foreach (var line in document.ParagraphTexts().SelectMany(Wrap))
                {
                    if (page == null || y < Margin)
                    {
                        page = builder.AddPage(PageSize.A4);
                        y = page.PageSize.Height - Margin;
                    }

                    if (line.Length > 0)
                        page.AddText(line, FontSize, new PdfPoint(Margin, y), font);
                    y -= LineHeight;
                }

                if (page == null)
                    builder.AddPage(PageSize.A4);
                return new Syncfusion.Pdf.PdfDocument(builder.Build());
            }
        }

        // Splits a long paragraph at spaces into lines that fit the page. The standard font writes
        // ASCII only: accents are dropped and other characters become '?'.
        static IEnumerable<string> Wrap(string text)
        {
            text = new string(text.Normalize(NormalizationForm.FormD)
                .Where(c => CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark)
                .Select(c => c < ' ' ? ' ' : c > '~' ? '?' : c).ToArray());
            do
            {
                var cut = text.Length <= LineLength ? text.Length : text.LastIndexOf(' ', LineLength);
                if (cut <= 0)
                    cut = Math.Min(LineLength, text.Length);
                yield return text.Substring(0, cut);
                text = text.Substring(cut).TrimStart(' ');
            } while (text.Length > 0);
        }

        public void Dispose() { }
    }
}

namespace Syncfusion.Pdf
{
    public class PdfDocument
    {
        readonly byte[] _bytes;

        internal PdfDocument(byte[] bytes) => _bytes = bytes;

        public void Save(Stream stream) => stream.Write(_bytes, 0, _bytes.Length);

        public void Close() { }
    }
}
