using Belvevel.Models;
using Belvevel.Models.Security;
using Belvevel.Views;
using System.Threading.Tasks;

namespace Belvevel.Security
{
    public enum LoginActionStatus
    {
        Canceled,
        UserNotRegistered,
        UserDisabled,
        Success,
        Error,
        Pending,
        Onboarding,
        PasswordReset
    }

    public enum LoginProvider
    {
        Facebook,
        Apple,
        AzureActiveDirectory,
        Custom
    }
    
    public interface ILoginContext
    {
        /// <summary>
        /// Passing null leaves the choice of login details to the implementation.
        /// </summary>
        Task Login(UserLoginInfo loginInfo = null);
        Task Logout();
        /// <summary>
        /// Awaited because fetching the token may need a round trip.
        /// </summary>
        Task<string> GetAccessToken();

        /// <summary>
        /// Creates a client model using the given default strings. Right after login
        /// or logout the login state may be updated on a separate thread. This should
        /// always be the case when your page has not inherited from BaseLoginView.
        /// This can cause issues if you are attempting to create a client model immediately
        /// after calling Login or Logout, since the underlying logged in data that this
        /// property sources may not be updated.
        /// 
        /// To avoid this issue, either inherit from BaseLoginView and set the property ListenForLoginChanges or
        /// add a listening call back to the LoginStateChanged.
        /// </summary>
        /// <param name="overrideEmail">Override default email.</param>
        /// <param name="overrideFirstName">Override default first name.</param>
        /// <param name="overrideLastName">Override default last name.</param>
        /// <returns>Client model.</returns>
        Client CreateClientModel(string overrideEmail, string overrideFirstName, string overrideLastName);

        /// <summary>
        /// These values reflect the current login and may lag right after Login or Logout, as
        /// described above.
        /// </summary>
        string SocialId { get; }
        string FirstName { get; }
        string LastName { get; }
        string Email { get; }
        /// <summary>
        /// Changes to these members affect every implementing login provider.
        /// </summary>
        bool IsCompleted { get; }
    }
}
