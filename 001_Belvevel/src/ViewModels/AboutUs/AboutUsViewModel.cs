/*
 * Supplies fixed, read-only texts for the About Us page, all set once in the constructor.
 */
using System.Reflection;
using Xamarin.Forms.Internals;

namespace Belvevel.ViewModels.AboutUs
{
    /// <summary>
    /// The app's version and the firm's description for the About Us page.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class AboutUsViewModel : BaseViewModel
    {
        public AboutUsViewModel()
        {
            ProductVersion = "Version " + typeof(App).GetTypeInfo().Assembly.GetName().Version;
            HeaderText = "About Belvevel";
            Description = "Belvevel is the app our firm gives its clients. Sign in to keep your profile and contact details up to date, add your signature, and review, approve and sign the files we prepare for you. Our support team is one message away through Contact Us.";
        }

        public string ProductVersion { get; }

        public string HeaderText { get; }

        public string Description { get; }
    }
}
