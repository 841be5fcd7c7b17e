/*
 * Flattens a Client into name-keyed pairs. The sequence starts with the simple properties from the
 * base enumerator, minus the signature points string. Each custom field follows under
 * "Client.CustomField.<name>", then the address and opposing counsel entries with a "Client."
 * prefix added to their keys. CreateDataDictionary collects the sequence into a dictionary.
 */
using System.Collections.Generic;
using System.Linq;

using Belvevel.Extensions;

namespace Belvevel.Models
{
    public class ClientDataDictionary : ModelEnumerator<Client>
    {
        public ClientDataDictionary(Client client) : base(client)
        {

        }

        public override IEnumerator<KeyValuePair<string, object>> GetEnumerator()
        {
            var clientSimpleProps = GetModelSimplePropertyKeyValues();

            if (clientSimpleProps != null)
            {
                foreach (var prop in clientSimpleProps)
                {
                    // Matched with Contains, so the key is skipped even when it carries a prefix.
                    if (prop.Key.Contains(nameof(Client.SignaturePointsString)))
                        continue;

                    yield return prop;
                }
            }

            if (EnumeratorModel?.CustomFields != null)
            {
                foreach (var field in EnumeratorModel?.CustomFields)
                {
                    // Example: a custom field named Claim yields the key
                    // "Client.CustomField.Claim".
                    yield return new KeyValuePair<string, object>($"{nameof(Client)}.{nameof(CustomField)}.{field.Name}", field.Value);
                }
            }

            if (EnumeratorModel?.Address != null)
            {
                foreach (var prop in new AddressDataDictionary(EnumeratorModel?.Address))
                {
                    yield return new KeyValuePair<string, object>($"{nameof(Client)}.{prop.Key}", prop.Value);
                }
            }

            if (EnumeratorModel?.OpposingCounsel != null)
            {
                foreach (var prop in new CounselDataDictionary(EnumeratorModel?.OpposingCounsel))
                {
                    yield return new KeyValuePair<string, object>($"{nameof(Client)}.{prop.Key}", prop.Value);
                }
            }
        }

        /// <summary>
        /// Returns null for a null client; Dictionary.Add throws on a repeated key, so two custom
        /// fields with the same name make this throw.
        /// </summary>
        public static IDictionary<string, object> CreateDataDictionary(Client client)
        {
            if (client == null)
                return null;

            var dict = new Dictionary<string, object>();
            new ClientDataDictionary(client).ForEach(p => dict.Add(p.Key, p.Value));

            return dict;
        }
    }    
}
