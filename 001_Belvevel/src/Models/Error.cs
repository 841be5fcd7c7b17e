/*
 * Error report carrying a message, stack trace, source and numeric status code.
 */
namespace Belvevel.Models
{
    public class Error : BaseModel
    {
        public string Message { get; set; }

        public string StackTrace { get; set; }

        public string Source { get; set; }

        public int StatusCode { get; set; }
    }
}
