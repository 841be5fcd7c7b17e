using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace Belvevel.Models
{
    /// <summary>
    /// Base for template fields. Only KeyValues, Value and SelectedKeyValues raise change
    /// notifications; Name and DataType do not.
    /// </summary>
    public class CustomFieldBase : BindableObject,ICustomField
    {
        private string _value;
        private List<FieldKeyValue<string,string>> _keyValues;

        // A collection of Key/Value pair - where Key=Id and Value=Description
        public List<FieldKeyValue<string, string>> KeyValues
        {
            get => _keyValues;
            set
            {
                _keyValues = value;
                OnPropertyChanged();
            }
        }

        public string Name { get; set; }

        public string Value
        {
            get => _value;
            set
            {
                _value = value;
                OnPropertyChanged();
            }
        }

        public DataType DataType { get; set; }

        // allow for Multi-Select by keeping track of selected items
        [JsonIgnore]
        public ObservableCollection<object> SelectedKeyValues
        {
            get
            {
                if (KeyValues != null)
                {
                    // A null IsSelected counts as not selected.
                    return new ObservableCollection<object>(KeyValues.Where(x =>
                        x.IsSelected.GetValueOrDefault(false) == true).ToList());
                }

                return null;
            }
            set
            {
                // A null assignment, or a field without KeyValues, leaves the flags as they are
                // but still raises the notification.
                if (value != null && KeyValues != null)
                {
                    // update the actual keyValue collection
                    foreach (var item in KeyValues)
                    {
                        // Every item ends up selected exactly when it is in the assigned
                        // collection, so items that are left out get cleared.
                        item.IsSelected = value.Contains(item);
                    }
                }

                OnPropertyChanged();
            }
        }
}
}
