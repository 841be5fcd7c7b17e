using System;
using System.Threading.Tasks;

namespace Belvevel.AppLayout.Models
{
    /// <summary>
    /// Names a page to host: PageName is its type under the Belvevel namespace, Model what its
    /// constructor takes and Name the title shown above it.
    /// </summary>
    public class Template
    {
        public string Name { get; set; }

        public string PageName { get; set; }

        public object Model { get; set; }

        /// <summary>
        /// Runs on back; true lets the host page close.
        /// </summary>
        public Func<Task<bool>> PageBackButtonPressedFunc { get; set; }

        public Func<Task<bool>> PageOkButtonPressedFunc { get; set; }
    }
}
