/*
 * Paging-aware account search criteria with a name, a client id and a free column/value filter
 * pair.
 */
using System;

namespace Belvevel.Models
{
    public class AccountSearch : PagingInfo
    {
        public String Name { get; set; }
        public String ClientId { get; set; }
        public String FilterColumn { get; set; }
        public String FilterValue { get; set; }
    }
}
