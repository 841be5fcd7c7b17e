/*
 * Uses reflection to turn a model into name/value pairs keyed "TypeName.PropertyName". By default
 * it yields only readable properties of type string, decimal, DateTime or byte array, read from
 * the wrapped instance. Subclasses such as CounselDataDictionary override GetEnumerator to add
 * nested models. Both interface GetEnumerator forms call the virtual one, so an override applies
 * to foreach and LINQ alike.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mime;
using System.Reflection;

namespace Belvevel.Models
{
    public class ModelEnumerator<T> : IEnumerable<KeyValuePair<string, object>>
    {
        private readonly T _enumeratorModel;

        public ModelEnumerator(T _enumerator)
        {
            _enumeratorModel = _enumerator;
        }

        public virtual IEnumerator<KeyValuePair<string, object>> GetEnumerator()
        {
            var simpleProperties = GetModelSimplePropertyKeyValues();

            if (simpleProperties != null)
                foreach (var prop in simpleProperties)
                    yield return prop;

        }

        protected T EnumeratorModel => _enumeratorModel;

        IEnumerator<KeyValuePair<string, object>> IEnumerable<KeyValuePair<string, object>>.GetEnumerator()
        {
            return GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public IList<KeyValuePair<string,object>> GetModelSimplePropertyKeyValues()
        {
            // Matching is by short type name, so int, bool and nullable types such as DateTime? or
            // decimal? (whose name is "Nullable`1") are left out.
            var simpleModelProperties = typeof(T).GetProperties().Where(prop => (prop.PropertyType.Name == "String"
                                                                       ||
                                                                       prop.PropertyType.Name ==  "Decimal"
                                                                        || prop.PropertyType.Name == "DateTime"
                                                                        || prop.PropertyType.Name == "Byte[]")
                                                                    && prop.CanRead).ToList();

            var keyValues = new List<KeyValuePair<string, object>>();

            // A null model still produces every key, each with a null value. For a null model of a
            // type with Name and Price, this gives "T.Name"=null and "T.Price"=null.
            foreach (var simpleModelProperty in simpleModelProperties)
                keyValues.Add(new KeyValuePair<string, object>($"{typeof(T).Name}.{simpleModelProperty.Name}", _enumeratorModel != null ? simpleModelProperty.GetValue(_enumeratorModel, null) : null));

            return keyValues;
        }
    }
}
