namespace Belvevel.Models
{
    /// <summary>
    /// Counsel is Actively Representing another Person
    /// </summary>
    public class Counsel : BaseModel
    {
        public string Name { get; set; }

        public string PhoneNumber { get; set; }

        /// <summary>
        /// May be null; CounselDataDictionary leaves out the address keys when it is.
        /// </summary>
        public Address Address { get; set; }
    }
}
