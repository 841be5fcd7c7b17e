/*
 * Paged requisition search with a column/value filter, a user id and the last seen BSON id.
 */
namespace Belvevel.Models
{
    public class RequisitionSearch : PagingInfo
    {
        public string FilterColumn { get; set; }
        public string FilterValue { get; set; }

        public string LastBsonId { get; set; }

        public string UserId { get; set; }
    }
}
