/*
 * Postal address model with a multi-line text form and a key/value view for data dictionaries.
 */
using System;

namespace Belvevel.Models
{
    public class Address : BaseModel
    {
        public String Address1 { get; set; }
        public String Address2 { get; set; }
        public String City { get; set; }
        public String Province { get; set; }
        public String ProvinceCode { get; set; }
        public String Country { get; set; }
        public String PostalCode { get; set; }
        public String PostalCodeExt { get; set; }

        /// <summary>
        /// Gives three or four lines, since Address2 gets its own line only when non-empty;
        /// PostalCodeExt and ProvinceCode are left out, and Country has no trailing newline.
        /// </summary>
        public override string ToString()
        {
            var address = Address1 + Environment.NewLine;
            address += (string.IsNullOrEmpty(Address2) ? string.Empty : Address2 + Environment.NewLine);
            address += City + ", " + Province + ", " + PostalCode + Environment.NewLine;
            address += Country;

            return address;
        }
    }

    public class AddressDataDictionary : ModelEnumerator<Address>
    {
        public AddressDataDictionary(Address address) : base(address)
        {
        }
    }
}
