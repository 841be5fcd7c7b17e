/*
 * Key/value pair for choice lists. Only Value raises a change notification, so setting Key or
 * IsSelected does not update bindings.
 */
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;

namespace Belvevel.Models
{
    public class FieldKeyValue<TKey,TValue> : BindableObject
    {
        private TValue _value;

        public FieldKeyValue(TKey key = default(TKey), TValue value = default(TValue))
        {
            Key = key;
            Value = value;
        }
        public TKey Key { get; set; }

        public TValue Value
        {
            get => _value;
            set
            {
                _value = value; 
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Null means unset. CustomFieldBase.SelectedKeyValues treats null as not selected.
        /// </summary>
        public bool? IsSelected { get; set; }
    }
}
