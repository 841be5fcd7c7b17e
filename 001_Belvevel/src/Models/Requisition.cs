/*
 * A client's request for a document, holding its pricing, lifecycle status and who submitted,
 * processed and completed it. Assigning Account or Client keeps the matching id field in step.
 * Assigning Template also fills Type and any price or fee still at zero. CreateNewRequisition
 * builds a draft from a template for the logged-in user. IsAuthorizedToModify decides edit rights
 * from status and admin role.
 */
using Newtonsoft.Json;
using System;
using System.Diagnostics.CodeAnalysis;
using Belvevel.Services;

namespace Belvevel.Models
{
    public class Requisition : BaseModel
    {
        private Client client;
        private Account account;
        private DocumentTemplate template;


        public Requisition()
        {
         
        }
        public string Number { get; set; }

        public RequisitionStatus Status { get; set; }

        /// <summary>
        /// Document requested
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// Date of the incident or the date the requisition is created
        /// </summary>
        public DateTime IncidentDate { get; set; }

        public decimal Price { get; set; }

        public decimal ProcessingFee { get; set; }

        public decimal AdditionalFee { get; set; }

        /// <summary>
        /// Computed and left out of JSON. For example, 49.99 + 2.999 + 0 gives 52.989, which rounds
        /// to 52.99; exact midpoints round to even.
        /// </summary>
        [JsonIgnore]
        public decimal Total => Math.Round(Price + ProcessingFee + AdditionalFee,2);

        public string Note { get; set; }

        public string AccountName => Account?.FullName;

        public string ClientName => Client?.Name;

        public string CreatedByUser => CreatedBy?.FullName;

        public string InvoiceId { get; set; }

        public string ClientId { get; set; }
        public string AccountId { get; set; }

        public string ProcessedById { get; set; }

        public DateTime? ProcessedDate { get; set; }

        public string CompletedById { get; set; }

        public DateTime? CompletedDate { get; set; }

        public string SubmittedById { get; set; }

        public DateTime? SubmittedDate { get; set; }

        public Account Account
        {
            get => account;
            set
            {
                account = value;
                // Setting a null Account also clears AccountId, so the object and its id match
                // after this setter.
                AccountId = account?.Id;
            }
        }

        public Client Client
        {
            get => client;
            set
            {
                client = value;
                // As with Account, a null Client clears ClientId.
                ClientId = client?.Id;
            }
        }

        public User CreatedBy { get; set; }

        public DocumentTemplate Template
        {
            get => template;
            set
            {
                template = value;
                Type = template?.Name;
                // Price and fee are copied only while they are zero, so values set before the
                // template are kept. The order of assignments in an initializer therefore matters.
                if (Price == 0 && template != null)
                    Price = template.Price;

                if (ProcessingFee == 0 && template != null)
                    ProcessingFee = template.ProcessingFee;
            }
        }

        /// <summary>
        /// Drafts can be modified by anyone and completed requisitions by no one. Submitted ones
        /// can be modified only by admins. Processing and every other status return false.
        /// </summary>
        public bool IsAuthorizedToModify(User user)
        {
            if (Status == RequisitionStatus.Draft)
                return true;

            if (Status == RequisitionStatus.Completed)
                return false;

            if (Status == RequisitionStatus.Submitted && user.IsAdmin)
                return true;

            if (Status == RequisitionStatus.Processing && user.IsAdmin)
                return false;

            return false;
        }

        public static Requisition CreateNewRequisition(DocumentTemplate template)
        {
            // Template goes through its setter, filling Type, Price and ProcessingFee because both
            // start at zero. ClientId takes the new Client's Id. With no LoginManager, the creator
            // fields stay null.
            return new Requisition
            {
                Number = "NEW",
                CreatedBy = App.LoginManager?.CurrentUser,
                CreatedById = App.LoginManager?.CurrentUser?.Id,
                Client = new Client(),
                Template = template,
                IncidentDate = DateTime.Now,
                Status = RequisitionStatus.Draft
            };
        }
    }
}
