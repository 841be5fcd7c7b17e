/*
 * Flat row returned by a client search, with identity, contact details, creation date, enabled
 * flag and whether the client has a signature.
 */
using System;

namespace Belvevel.Models
{
    public class ClientSearchResult
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public string Number { get; set; }

        public string Email { get; set; }

        public string PhoneNumber { get; set; }

        public DateTime CreatedDate { get; set; }

        public bool Enabled { get; set; }

        public string SocialId { get; set; }

        public bool HasSignature { get; set; }
    }
}
