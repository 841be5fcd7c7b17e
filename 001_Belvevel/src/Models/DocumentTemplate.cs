/*
 * Describes a fillable, priced document form: its file, price and processing fee, category,
 * thumbnail, type, status and custom fields.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Belvevel.Models
{
    public class DocumentTemplate : BaseModel
    {
        public DocumentTemplate()
        {
            // Starting with an empty set means CustomFields is not null on a new instance, so
            // callers can add to it or enumerate it straight away. The setter can still replace
            // it.
            CustomFields = new HashSet<CustomField>();
        }

        public string Name { get; set; }

        public string Description { get; set; }

        public Document Document { get; set; }

        public decimal Price { get; set; }

        public decimal ProcessingFee { get; set; }

        /// <summary>
        /// Category of the form/document
        /// </summary>
        public string CategoryId { get; set; }

        /// <summary>
        /// Thumbnail image for the document
        /// </summary>
        public string ImageUrl { get; set; }

        /// <summary>
        /// i.e.: Will,Prenup
        /// </summary>
        public DocumentType Type { get; set; }

        public DocumentStatus Status { get; set; }

        public ICollection<CustomField> CustomFields { get; set; }
    }
}
