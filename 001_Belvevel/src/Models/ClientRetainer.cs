namespace Belvevel.Models
{
    /// <summary>
    /// A template copied for one client; it adds only ClientId to the template's fields.
    /// </summary>
    public class ClientRetainer : DocumentTemplate
    {
        public static ClientRetainer CreateFrom(DocumentTemplate template, Client client)
        {
            // The copy shares the template's Document and CustomFields objects, so changing either
            // one affects both. Status always starts as New.
            return new ClientRetainer
            {
                Name = template.Name,
                Price = template.Price,
                ProcessingFee = template.ProcessingFee,
                Type = template.Type,
                Status = DocumentStatus.New,
                Document = template.Document,
                CustomFields = template.CustomFields,
                ClientId = client.Id
            };
        }

        public string ClientId { get; set; }
    }
}
