using System.Linq;

namespace Belvevel.Models
{
    /// <summary>
    /// A template copied for one client; it adds only ClientId to the template's fields.
    /// </summary>
    public class ClientRetainer : DocumentTemplate
    {
        public static ClientRetainer CreateFrom(DocumentTemplate template, Client client)
        {
            // The copy shares the template's Document; its CustomFields are copies, so filling in
            // their values leaves the template as it is. Status always starts as New.
            return new ClientRetainer
            {
                Name = template.Name,
                Price = template.Price,
                ProcessingFee = template.ProcessingFee,
                Type = template.Type,
                Status = DocumentStatus.New,
                Document = template.Document,
                CustomFields = template.CustomFields.Select(f => new CustomField
                {
                    Name = f.Name, Value = f.Value, DataType = f.DataType, Caption = f.Caption, GroupName = f.GroupName, Order = f.Order,
                    KeyValues = f.KeyValues?.Select(k => new FieldKeyValue<string, string>(k.Key, k.Value) { IsSelected = k.IsSelected }).ToList()
                }).ToList(),
                ClientId = client.Id
            };
        }

        public string ClientId { get; set; }
    }
}
