/*
 * Sets up the app's shared state and helpers. The constructor fills the application resource
 * dictionary with colours, fonts, glyphs and styles, then opens a navigation stack on the login
 * page. Static members give any page one login manager, the home page template, alerts shown on
 * the current main page, and loading and toast dialogs through Acr.UserDialogs.
 */
using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Belvevel.AppLayout.Models;
using Belvevel.Security;
using Belvevel.Views.Login;
using Xamarin.Forms;

namespace Belvevel
{
    public class App : Application
    {
        /// <summary>
        /// One login manager for the whole app; every service call reads its access token.
        /// </summary>
        public static LoginManager LoginManager { get; } = new LoginManager();

        /// <summary>
        /// The page the home page opens with, and the one the menu's Profile row loads.
        /// </summary>
        public static Template HomePageTemplate { get; } = new Template { Name = "Profile", PageName = "Views.Profile.ChatProfilePage" };

        public App()
        {
            // Resources are added before the login page is built so that the page finds every key
            // it looks up; built the other way round, those lookups would miss.
            LoadResources();
            // LoginPageViewModel replaces the login page at the bottom of this stack with the home page.
            MainPage = new NavigationPage(new LoginPage());
        }

        /// <summary>
        /// Alerts go through Current.MainPage, the navigation page, so any screen can raise one
        /// without holding a page reference.
        /// </summary>
        public static Task DisplayAlert(string title, string message, string cancel)
        {
            return Current.MainPage.DisplayAlert(title, message, cancel);
        }

        /// <summary>
        /// With showOverlay true the black mask covers and blocks the screen; false shows the
        /// spinner with no mask.
        /// </summary>
        public static void ShowLoading(string title = "", bool showOverlay = true)
        {
            UserDialogs.Instance.ShowLoading(title, showOverlay ? MaskType.Black : MaskType.None);
        }

        /// <summary>
        /// Closes the dialog opened by ShowLoading, so each ShowLoading needs a matching
        /// HideLoading.
        /// </summary>
        public static void HideLoading()
        {
            UserDialogs.Instance.HideLoading();
        }

        /// <summary>
        /// The duration is given in milliseconds and turned into a TimeSpan, so the default 3000
        /// shows the toast for three seconds.
        /// </summary>
        public static void Toast(string message, int milliseconds = 3000)
        {
            UserDialogs.Instance.Toast(message, TimeSpan.FromMilliseconds(milliseconds));
        }

        /// <summary>
        /// The app-wide colours, fonts, icons and styles that the pages' dictionaries read and do not define.
        /// </summary>
        void LoadResources()
        {
            // ResourceDictionary.Add throws on a key that is already present, so LoadResources
            // must run only once for each App.
            Resources.Add("Gray-White", Color.FromHex("#FFFFFF"));
            Resources.Add("Gray-Black", Color.FromHex("#000000"));
            Resources.Add("Gray-100", Color.FromHex("#F6F7F8"));
            Resources.Add("Gray-200", Color.FromHex("#EBECEF"));
            Resources.Add("Gray-300", Color.FromHex("#CED3DA"));
            Resources.Add("Gray-600", Color.FromHex("#7D8794"));
            Resources.Add("Gray-700", Color.FromHex("#5E6875"));
            Resources.Add("Gray-800", Color.FromHex("#3F4956"));
            Resources.Add("Gray-900", Color.FromHex("#1F2A37"));
            Resources.Add("PrimaryColor", Color.FromHex("#2F72E4"));
            Resources.Add("PrimaryGradient", Color.FromHex("#5A3FD1"));
            Resources.Add("PrimaryDarkColor", Color.FromHex("#1D4FA8"));
            Resources.Add("Green", Color.FromHex("#31A94F"));
            Resources.Add("Red-500", Color.FromHex("#E53935"));
            Resources.Add("Dull-Red", Color.FromHex("#D1495B"));
            Resources.Add("Deep-Purple", Color.FromHex("#5E35B1"));

            // Each value has the form file#family: the font file, then the family name inside it.
            Resources.Add("FontIcons", "FontIcons.ttf#FontIcons");
            Resources.Add("Belvevel", "Belvevel.ttf#Belvevel");
            Resources.Add("Montserrat-Regular", "Montserrat-Regular.ttf#Montserrat-Regular");
            Resources.Add("Montserrat-Medium", "Montserrat-Medium.ttf#Montserrat-Medium");
            Resources.Add("Montserrat-SemiBold", "Montserrat-SemiBold.ttf#Montserrat-SemiBold");
            Resources.Add("Montserrat-Bold", "Montserrat-Bold.ttf#Montserrat-Bold");

            // These are private-use characters, so they draw only in a font that defines glyphs at
            // those points.
            Resources.Add("Pdf", "\uE705");
            Resources.Add("ApproveMyFile", "\uE706");

            // A keyed style that a page applies by name to make an icon image 24 by 24 and centred
            // both ways.
            Resources.Add("StackIconStyle", new Style(typeof(Image))
            {
                Setters =
                {
                    new Setter { Property = VisualElement.HeightRequestProperty, Value = 24d },
                    new Setter { Property = VisualElement.WidthRequestProperty, Value = 24d },
                    new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Center },
                    new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Center }
                }
            });
            // The font is read from Resources when the style is built, so Montserrat-SemiBold must
            // be added above this line; reading a missing key would throw.
            Resources.Add("SpanStyle", new Style(typeof(Span))
            {
                Setters =
                {
                    new Setter { Property = Span.FontFamilyProperty, Value = Resources["Montserrat-SemiBold"] },
                    new Setter { Property = Span.FontSizeProperty, Value = 14d }
                }
            });
        }
    }
}
