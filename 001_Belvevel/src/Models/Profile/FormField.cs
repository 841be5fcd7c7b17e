namespace Belvevel.Models.Profile
{
    /// <summary>
    /// A form field an entry is bound to; the fill behaviors write its value.
    /// </summary>
    public class FormField
    {
        public int FieldId { get; set; }

        public object FormFieldValue { get; set; }
    }
}
