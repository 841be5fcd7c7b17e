namespace Belvevel.Models
{
    public enum AccountStatus
    {
        Pending,
        Approved,
        PasswordReset
    }

    /// <summary>
    /// Declared in the order a file goes through; the code compares with >=.
    /// </summary>
    public enum DocumentStatus
    {
        New,
        Signed,
        Completed
    }

    public enum DocumentType
    {
        Retainer,
        Will,
        Prenup
    }

    public enum DataType
    {
        Text,
        Date,
        DateTime,
        Currency,
        Decimal,
        Boolean,
        DropDown,
        MultiSelectDropDown
    }
}
