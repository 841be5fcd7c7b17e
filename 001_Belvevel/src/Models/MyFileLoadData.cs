/*
 * Bundles a client, a file and a string-keyed value dictionary so they travel together.
 */
using System.Collections.Generic;

namespace Belvevel.Models
{
    public class MyFileLoadData
    {
        public Client Client { get; set; }

        public MyFile MyFile { get; set; }

        public IDictionary<string, object> DataDictionary { get; set; }
    }
}
