namespace Belvevel.Models
{
    /// <summary>
    /// Represent a file that can be attached to different types of objects
    /// </summary>
    public class Document : BaseModel
    {
        public string FileName { get; set; }

        public string FileExt { get; set; }

        /// <summary>
        /// Nullable, so a size can be missing.
        /// </summary>
        public long? FileSize { get; set; }

        public string FileType { get; set; }
        
        /// <summary>
        /// Holds the file contents as Base64 text, not as raw bytes.
        /// </summary>
        public string Base64FileString { get; set; }
    }
}
