/*
 * Email built from a template. On top of the base email fields, it adds the template lookup and
 * the field values to fill, both required.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Belvevel.Models
{
    public class TemplateEmailRequest:EmailRequest
    {
        public TemplateEmailRequest()
        {
            ContentFields = new HashSet<CustomFieldBase>();
        }
        [Required]
        public TemplateSearch Template { get; set; }

        [Required]
        public ICollection<CustomFieldBase> ContentFields { get; set; }
    }
}
