using System.Text.RegularExpressions;
using Xamarin.Forms.Internals;

namespace Belvevel.ViewModels.Login
{
    /// <summary>
    /// Base of the sign-in view models: the email field and whether it holds a well-formed address.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class LoginViewModel : BaseViewModel
    {
        private string email;

        private bool isInvalidEmail = true;

        public virtual string Email
        {
            get => email;
            set
            {
                if (email == value)
                {
                    return;
                }

                email = value;
                IsInvalidEmail = !Regex.IsMatch(value?.Trim() ?? string.Empty, @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// True while Email is empty or not of the form name@domain.tld.
        /// </summary>
        public bool IsInvalidEmail
        {
            get => isInvalidEmail;
            set
            {
                if (isInvalidEmail == value)
                {
                    return;
                }

                isInvalidEmail = value;
                OnPropertyChanged();
            }
        }
    }
}
