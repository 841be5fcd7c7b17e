/*
 * Paging and sorting settings that the search request classes inherit.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Belvevel.Models
{
    public class PagingInfo : IPagingInfo
    {
        private int _pageSize;
        private int _maxPageSize = 25;

        public PagingInfo(){}

        public PagingInfo(int pageIndex, int pageSize)
        {
            PageIndex = pageIndex;
            PageSize = pageSize;
        }
        public int PageIndex { get; set; }

        public string SortColumn { get; set; }

        public string SortDirection { get; set; }

        /// <summary>
        /// Ascending unless the direction contains "desc" in any letter case, so null or "asc"
        /// sorts ascending and "DESC" sorts descending.
        /// </summary>
        public bool SortByAscending => (SortDirection == null || !SortDirection.ToLowerInvariant().Contains("desc"));

        public IList<string> SortColumns { get; set; }

        public int PageSize
        {
            // A page size of zero, including the unset default, falls back to 25.
            get => _pageSize == 0 ? _maxPageSize : _pageSize;
            set => _pageSize = value;
        }

        /// <summary>
        /// Page index is zero-based. For example, PageIndex 2 with the default size gives Skip 50.
        /// </summary>
        public int Skip => PageIndex * PageSize;
    }
}
