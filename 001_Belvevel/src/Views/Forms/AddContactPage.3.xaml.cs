/*
 * Chooses which of six assignable data templates renders a custom field, based on the field's
 * DataType. Date and DateTime share one template, as do DropDown and MultiSelectDropDown. Any
 * other type uses the text template.
 */
using Syncfusion.XForms.ComboBox;
using Syncfusion.XForms.Buttons;
using System;
using Xamarin.Forms;

namespace Belvevel.Views.Forms

{
    public class CustomFieldsDataTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Each template stays null until assigned, and an unassigned one is returned as null when
        /// selected.
        /// </summary>
        public DataTemplate TextEntryTemplate { get; set; }

        public DataTemplate DateTimeEntryTemplate { get; set; }

        public DataTemplate DecimalEntryTemplate { get; set; }

        public DataTemplate CurrencyEntryTemplate { get; set; }

        public DataTemplate CheckboxEntryTemplate { get; set; }

        public DataTemplate DropDownEntryTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // An item that is not a Models.CustomField throws InvalidCastException here. A null
            // item passes the cast but fails on DataType.
            var customField = (Models.CustomField)item;
            // This is the default for DataType values the switch does not list.
            var template = this.TextEntryTemplate;
            switch (customField.DataType)
            {
                case Models.DataType.Date:
                case Models.DataType.DateTime:
                    template = this.DateTimeEntryTemplate;
                    break;
                case Models.DataType.Currency:
                    template = this.CurrencyEntryTemplate;
                    break;
                case Models.DataType.Decimal:
                    template = this.DecimalEntryTemplate;
                    break;
                case Models.DataType.Boolean:
                    template = this.CheckboxEntryTemplate;
                    break;
                case Models.DataType.DropDown:
                case Models.DataType.MultiSelectDropDown:
                    template = this.DropDownEntryTemplate;
                    break;
            }
            return template;
        }
    }
}
