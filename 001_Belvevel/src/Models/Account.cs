/*
 * Account holder with contact details and an address; accounts start enabled with an empty
 * Address, so Address is non-null right after construction.
 */
using System;

namespace Belvevel.Models
{
    public class Account : BaseModel
    {
        public Account()
        {
            Address = new Address();
        }

        public bool Enabled { get; set; } = true;
        public String Number { get; set; }
        /// <summary>
        /// Joined with one space, so a null FirstName and LastName give " ".
        /// </summary>
        public string FullName => FirstName + " " + LastName;
        public String FirstName { get; set; }
        public String LastName { get; set; }
        public String Email { get; set; }
        public String PhoneNumber { get; set; }
        public String FaxNumber { get; set; }
        public String CompanyName { get; set; }
        public Address Address { get; set; }
    }
}
