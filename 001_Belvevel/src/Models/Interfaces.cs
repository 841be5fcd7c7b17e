/*
 * Declares the contact shape, with title, name, email, phone number and birth date, plus empty
 * interfaces for signatures, custom fields and paging.
 */
using System;

namespace Belvevel.Models
{
    public interface IContact
    {
        string Title { get; set; }
        string Name { get; set; }
        string Email { get; set; }
        string PhoneNumber { get; set; }
        DateTime DateOfBirth { get; set; }
    }

    public interface ISignature
    {
    }

    public interface ICustomField
    {
    }

    public interface IPagingInfo
    {
    }
}
