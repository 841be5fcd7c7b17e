/*
 * A list of result items plus a count held separately from Items.
 */
using System.Collections.Generic;

namespace Belvevel.Models
{
    public class SearchResults<TSearchResult> where TSearchResult : class
    {
        public IList<TSearchResult> Items { get; set; }
        public long SearchResultsCount { get; set; }
    }
}
