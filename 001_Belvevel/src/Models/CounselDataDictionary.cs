/*
 * Flattens a Counsel into name/value pairs keyed by dotted paths such as "Counsel.Name". The
 * Address entries follow, each under a "Counsel.Address." prefix.
 */
using System.Collections.Generic;
using System.Linq;

namespace Belvevel.Models
{
    public class CounselDataDictionary : ModelEnumerator<Counsel>
    {
        public CounselDataDictionary(Counsel counsel) : base(counsel)
        {
        }

        public override IEnumerator<KeyValuePair<string, object>> GetEnumerator()
        {
            var countObj = typeof(Counsel);
            // Keeps readable and writable properties, but skips any whose type has BaseModel as
            // its direct base class. Those nested models are not flattened here.
            var counselSimpleProperties = countObj.GetProperties().Where(prop => prop.PropertyType.BaseType != typeof(BaseModel)
                                                                                 && prop.CanRead
                                                                                 && prop.CanWrite).ToList();

            foreach (var p in counselSimpleProperties)
            {
                yield  return new KeyValuePair<string, object>($"{nameof(Counsel)}.{p.Name}", p.GetValue(EnumeratorModel, null));

            }

            // The address is enumerated only when present. Each key it yields is prefixed with
            // "Counsel.Address.".
            if (EnumeratorModel?.Address != null)
                foreach (var s in new AddressDataDictionary(EnumeratorModel?.Address))
                    yield return new KeyValuePair<string, object>($"{nameof(Counsel)}.{nameof(Address)}.{s.Key}", s.Value);


        }
    }
}
