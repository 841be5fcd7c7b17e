/*
 * Paged template search by name, template id, business unit and template type. Name is limited to
 * 25 characters when validated.
 */
using System.ComponentModel.DataAnnotations;
using Belvevel.Services;

namespace Belvevel.Models
{
    public class TemplateSearch:PagingInfo
    {
        [StringLength(25)]
        public string Name { get; set; }

        public string TemplateId { get; set; }

        public string BusinessUnitId { get; set; }
        public DocumentType TemplateType { get; set; }
    }
}
