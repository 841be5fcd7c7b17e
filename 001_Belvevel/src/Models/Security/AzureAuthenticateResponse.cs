/*
 * Carries the result of an Azure AD sign-in, meaning tokens, expiry and tenant plus the signed-in
 * user's profile, which AADLoginContext reads for the social id, names and email.
 */
using System;

namespace Belvevel.Models.Security
{
    /// <summary>
    /// What an Azure AD sign-in gives back; Profile is never null.
    /// </summary>
    public class AzureAuthenticateResponse
    {
        public string AuthHeader { get; set; }
        public string AccessToken { get; set; }
        public string AccessTokenType { get; set; }
        public DateTimeOffset ExpiresOn { get; set; }
        public bool ExtendedLifetimeToken { get; set; }
        public string IdToken { get; set; }
        public string TenantId { get; set; }
        /// <summary>
        /// Get-only and created with the object, so callers can read profile fields without a null
        /// check, even before any are set.
        /// </summary>
        public AzureProfile Profile { get; } = new AzureProfile();
    }

    public class AzureProfile
    {
        public string UniqueId { get; set; }
        public string GivenName { get; set; }
        public string FamilyName { get; set; }
        public string DisplayableId { get; set; }
    }
}
