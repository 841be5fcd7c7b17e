namespace Belvevel.Models
{
    /// <summary>
    /// Custom Fields for Document Templates
    /// </summary>
    public class CustomField : CustomFieldBase
    {
        public string Caption { get; set; }

        public string GroupName { get; set; }

        /// <summary>
        /// An int, so it is 0 when not set.
        /// </summary>
        public int Order { get; set; }
    }
}
