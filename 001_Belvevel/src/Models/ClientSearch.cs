/*
 * Search criteria for clients: name, social id, client id and a free column/value filter, on top
 * of paging and sorting.
 */
using Belvevel.Services;

namespace Belvevel.Models
{
    public class ClientSearch : PagingInfo
    {
        public string Name { get; set; }

        public string SocialId { get; set; }

        public string ClientId { get; set; }

        public string FilterColumn { get; set; }

        public string FilterValue { get; set; }
    }
}
