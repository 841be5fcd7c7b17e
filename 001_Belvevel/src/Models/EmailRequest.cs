/*
 * Outgoing email with required recipients, body and subject, plus optional document attachments.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Belvevel.Models
{
    public class EmailRequest
    {
        public EmailRequest()
        {
            // Attachments start as an empty set, so a request without files needs no extra setup.
            Attachments = new HashSet<Document>();
        }

        [Required] public string[] ToAddresses { get; set; }

        [Required] public string Body { get; set; }

        [Required] public string Subject { get; set; }

        public ICollection<Document> Attachments { get; set; }
    }
}
