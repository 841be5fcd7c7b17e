/*
 * Paging info with a user id added, for searching users.
 */
namespace Belvevel.Models
{
    public class UserSearch : PagingInfo
    {
        public string UserId { get; set; }
    }
}
