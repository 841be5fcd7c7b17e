/*
 * Paging-aware search criteria for access invites; the email filter is validated to at most 25
 * characters.
 */
using System.ComponentModel.DataAnnotations;

namespace Belvevel.Models
{
    public class AccessInviteSearch : PagingInfo
    {
        [StringLength(25)]
        public string Email { get; set; }

        public string BusinessUnitId { get; set; } 

        public bool? IsProcessed { get; set; }
    }
}
