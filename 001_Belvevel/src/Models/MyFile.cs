/*
 * Two shapes of a file record. MyFile carries the full Document, custom field values, signed date,
 * and who approved and completed it and when. MyFileBase is a lighter form that keeps the file
 * name, size and type instead of the Document, and has no custom fields or approval data.
 */
using System;
using System.Collections.Generic;

namespace Belvevel.Models
{
    public class MyFile : BaseModel
    {
        public string Name { get; set; }

        public string SourceId { get; set; }

        public Document Document { get; set; }

        public string ImageUrl { get; set; }
    
        public DocumentStatus Status { get; set; }

        public DocumentType Type { get; set; }

        public ICollection<CustomField> CustomFields { get; set; }

        public DateTime? SignedDate { get; set; }

        public string ApprovedById { get; set; }

        public DateTime? ApprovedDate { get; set; }

        public string CompletedById { get; set; }

        public DateTime? CompletedDate { get; set; }
    }

    public class MyFileBase : BaseModel
    {
        public string Name { get; set; }

        public string SourceId { get; set; }

        public string FileName { get; set; }

        public long? FileSize { get; set; }

        public string FileType { get; set; }

        public string ImageUrl { get; set; }
    
        public DocumentStatus Status { get; set; }

        public DocumentType Type { get; set; }
    }
}
