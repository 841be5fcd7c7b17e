using Syncfusion.DocIO.DLS;

namespace Belvevel.Models
{
    /// <summary>
    /// Where a merged image landed: its paragraph and its index among the paragraph's items.
    /// </summary>
    public class WordImageParagraph
    {
        public WParagraph Paragraph { get; set; }
        public int Index { get; set; }
    }
}
