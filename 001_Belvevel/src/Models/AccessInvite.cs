/*
 * Invitation record for an email address and login type, with a nullable processed flag and
 * processing date.
 */
using System;
using Belvevel.Models.Security;

namespace Belvevel.Models
{
    public class AccessInvite : BaseModel
    {      
        public string Email { get; set; }
        public LoginType LoginType { get; set; }
        public bool? IsProcessed { get; set; }
        public DateTime? ProcessDate { get; set; }
    }
}
