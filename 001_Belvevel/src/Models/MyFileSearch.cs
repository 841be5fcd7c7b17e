/*
 * Paged file search by source and business unit, with optional document type and status.
 */
namespace Belvevel.Models
{
    public class MyFileSearch:PagingInfo
    {
        public string SourceId { get; set; }

        public string BusinessUnitId { get; set; }

        public DocumentType? Type { get; set; }

        public DocumentStatus? Status { get; set; }
    }
}
