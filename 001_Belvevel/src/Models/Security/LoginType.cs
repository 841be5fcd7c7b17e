/*
 * Tells whether a login belongs to a user or a client.
 */
namespace Belvevel.Models.Security
{
    public enum LoginType
    {
        User,
        Client
    }
}
