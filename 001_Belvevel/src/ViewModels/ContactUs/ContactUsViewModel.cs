/*
 * Validates the bound name, email and message, builds one email from them, and hands it to the
 * REST service behind a loading overlay. On success the fields are cleared and a thank-you is
 * shown; on failure the exception's message is shown instead.
 */
using System;
using System.Threading.Tasks;
using Belvevel.Models;
using Belvevel.Properties;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Belvevel.ViewModels.ContactUs
{
    /// <summary>
    /// Sends the contact form to the firm's support address through the API (POST Email/send).
    /// </summary>
    [Preserve(AllMembers = true)]
    public class ContactUsViewModel : BaseViewModel
    {
        private const string ContactUsTitle = "Contact Us";
        private const string SupportAddress = "support@app.example";
        private string name;
        private string email;
        private string message;

        public ContactUsViewModel()
        {
            SendCommand = new Command(async obj => await SendClicked(obj));
        }

        public string Name { get => name; set { name = value; OnPropertyChanged(); } }

        public string Email { get => email; set { email = value; OnPropertyChanged(); } }

        public string Message { get => message; set { message = value; OnPropertyChanged(); } }

        public Command SendCommand { get; set; }

        private async Task SendClicked(object obj)
        {
            // Whitespace-only values count as empty; nothing is sent and no overlay is shown.
            if (string.IsNullOrWhiteSpace(Name) || string.IsNullOrWhiteSpace(Email) || string.IsNullOrWhiteSpace(Message))
            {
                await App.DisplayAlert(ContactUsTitle, "Please fill in your name, email and message.", Resources.OK);
                return;
            }

            App.ShowLoading("", true);
            try
            {
                // Subject and body use trimmed values. For example, the name " Ann " gives the
                // subject "Contact Us: Ann", and the body starts with the sender's name followed
                // by the email in angle brackets.
                await BelvevelRestService.SendEmail(new EmailRequest
                {
                    ToAddresses = new[] { SupportAddress },
                    Subject = ContactUsTitle + ": " + Name.Trim(),
                    Body = "From: " + Name.Trim() + " <" + Email.Trim() + ">\n\n" + Message.Trim()
                });
                // Cleared only after the send succeeds, so a failed send keeps the typed text for
                // another try.
                Name = Email = Message = null;
                await App.DisplayAlert(ContactUsTitle, "Thank you. Your message has been sent.", Resources.OK);
            }
            catch (Exception exc)
            {
                await App.DisplayAlert(Resources.Error, exc.Message, Resources.OK);
            }
            finally
            {
                // Runs on every path once the overlay is shown, failures included.
                App.HideLoading();
            }
        }
    }
}
