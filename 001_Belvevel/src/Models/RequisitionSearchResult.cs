/*
 * Summary row for a requisition search, carrying the creator and client objects with number,
 * status, price, type, note and incident date.
 */
using System;

namespace Belvevel.Models
{
    public class RequisitionSearchResult
    {
        public string Id { get; set; }
        public string Number { get; set; }

        public RequisitionStatus Status { get; set; }

        public decimal Price { get; set; }

        public string Type { get; set; }
        
        public User CreatedBy { get; set; }
       
        public Client Client { get; set; }

        public string Note { get; set; }

        public DateTime IncidentDate { get; set; }
    }
}
