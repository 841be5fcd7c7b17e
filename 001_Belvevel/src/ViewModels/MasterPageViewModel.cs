/*
 * Runs the side menu: it exposes profile name and email for binding, and a command per menu row.
 * Each row either only flashes its highlight or hands a page template to the root HomePage through
 * LoadPage. LoadPage skips any template whose Name matches the one already shown.
 * `currentPageTemplate` is the state all the handlers share: it starts as the home template, and
 * logout clears it. Logout signs the client out and replaces the home page with a new LoginPage.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.ComponentModel;
using Syncfusion.SfNavigationDrawer.XForms;
using Belvevel.Views.ContactUs;
using Belvevel.Views.Profile;
using Belvevel.AppLayout.Models;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using System.Runtime.CompilerServices;
using Belvevel.ViewModels.Profile;
using Belvevel.Views.AboutUs;
using Belvevel.Views.Login;
using Belvevel.AppLayout.Controls;
using Belvevel.AppLayout.Views;

namespace Belvevel.ViewModels
{
    [Preserve(AllMembers = true)]
    public class MasterPageViewModel : INotifyPropertyChanged
    {
        #region Properties

        public Syncfusion.SfNavigationDrawer.XForms.SfNavigationDrawer Drawer { get; set; }

        public TemplateHostView HostView { get; set; }

        public HomePage HomePage
        {
            // The first page of the main navigation stack, cast to HomePage. Page loads and logout
            // both go through it, so that stack root must be a HomePage.
            get { return (HomePage)Application.Current.MainPage.Navigation.NavigationStack.FirstOrDefault(); }
        }

        /// <summary>
        /// Layout whose child Grids are the menu rows. UpdateSelectedItemColor recolours the Labels
        /// inside each of them.
        /// </summary>
        public StackLayout MenuContainer
        {
            get;
			set;
        }

        string profileName;
        public string ProfileName
        {
            get { return profileName; }
            set
            {
                // PropertyChanged is raised only on a real change, so assigning the same string
                // does nothing.
                if (profileName != value)
                {
                    profileName = value;
                    NotifyPropertyChanged("ProfileName");
                }
            }
        }

        string profileImage;
        public string ProfileImage
        {
            get { return profileImage; }
            set
            {
                if (profileImage != value)
                {
                    profileImage = value;
                    NotifyPropertyChanged("ProfileImage");
                }
            }
        }

        string email;
        public string Email
        {
            get { return email; }

            set
            {
                if (email != value)
                {
                    email = value;
                    NotifyPropertyChanged("Email");
                }
            }
        }


        #endregion

        #region Constructor

        public MasterPageViewModel(StackLayout menuContainer)
        {
            MenuContainer = menuContainer;
            // Writes the backing fields directly, so no PropertyChanged is raised during
            // construction. A missing login manager or client leaves name and email null.
            profileName = App.LoginManager?.CurrentClient?.Name;
            email = App.LoginManager?.CurrentClient?.Email;
            // Starting on the home template means a first Home tap matches by Name and loads
            // nothing.
            currentPageTemplate = App.HomePageTemplate;
            HomeCommand = new Command(HomeButtonClicked);
            InterestsCommand = new Command(InterestsButtonClicked);
            BookmarkCommand = new Command(BookmarkButtonClicked);
            ActivityCommand = new Command(ActivityButtonClicked);
            ProfileCommand = new Command(ProfileButtonClicked);
            AboutUsCommand = new Command(AboutUsButtonClicked);
            ContactUsCommand = new Command(ContactUsButtonClicked);
            ClientsCommand = new Command(ClientsButtonClicked);
            // The async handler is wrapped so its Task is awaited inside the command's lambda.
            LogoutCommand = new Command(async(object obj) => await LogoutButtonClicked(obj));
        }

        #endregion

        #region Public Properties

        public event PropertyChangedEventHandler PropertyChanged;

        public Command HomeCommand { get; set; }

        public Command InterestsCommand { get; set; }

        public Command BookmarkCommand { get; set; }

        public Command ActivityCommand { get; set; }

        public Command ProfileCommand { get; set; }

        public Command AboutUsCommand { get; set; }

        public Command ContactUsCommand { get; set; }

        public Command ClientsCommand { get; set; }

        public object HomePageApplication { get; private set; }

        public Command LogoutCommand { get; set; }

        #endregion

        #region Command Handlers

        void HomeButtonClicked(object obj)
        {
            LoadPage(App.HomePageTemplate, obj);
        }

        /// <summary>
        /// Interests and Activity only flash the row highlight; no page is loaded.
        /// </summary>
        void InterestsButtonClicked(object obj)
        {
            UpdateSelectedItemColor(obj);
        }

        void BookmarkButtonClicked(object obj)
        {
            // A new Template is built on every tap, but LoadPage compares only Name, so tapping
            // Bookmarks twice loads it once.
            LoadPage(new Template() { Name = "Bookmarks", PageName = "Views.Bookmarks.BookmarksPage" }, obj);
        }

        void ContactUsButtonClicked(object obj)
        {
            LoadPage(new Template() { Name = "Contact Us", PageName = "Views.ContactUs.ContactUsPage" }, obj);
        }

        void ActivityButtonClicked(object obj)
        {
            UpdateSelectedItemColor(obj);
        }

        void ProfileButtonClicked(object obj)
        {
            LoadPage(new Template() { Name = "Profile", PageName = "Views.Profile.ChatProfilePage" }, obj);
        }

        void AboutUsButtonClicked(object obj)
        {
            LoadPage(new Template() { Name = "About", PageName = "Views.AboutUs.AboutUsWithCardsPage" }, obj);
        }

        async Task LogoutButtonClicked(object obj)
        {
            await App.LoginManager.LogoutClientSocial();
            // Clearing the current template makes any later menu tap, Home included, load its page
            // again.
            currentPageTemplate = null;
            INavigation navigation = Application.Current.MainPage.Navigation;
            // The login page goes beneath the home page, so popping the home page leaves the login
            // page on top.
            navigation.InsertPageBefore(new LoginPage(), HomePage);
            await navigation.PopAsync();
        }

        void ClientsButtonClicked(object obj)
        {
            LoadPage(new Template() { Name = "Clients", PageName = "Views.Chat.RecentChatPage" }, obj);
        }

        #endregion

        #region Methods

        Template currentPageTemplate;

        void LoadPage(Template pageTemplate, object obj)
        {
            // Example: with "Profile" current, tapping Profile changes nothing, not even the
            // highlight. Tapping About highlights its row, stores the About template and loads it.
            if (currentPageTemplate == null || currentPageTemplate.Name != pageTemplate.Name)
            {
                UpdateSelectedItemColor(obj);
                currentPageTemplate = pageTemplate;

                HomePage.LoadPage(currentPageTemplate);
            }
        }

        /// <summary>
        /// Every caller passes the property name explicitly, so the CallerMemberName default is not
        /// relied on.
        /// </summary>
        private void NotifyPropertyChanged([CallerMemberName]string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// async void: callers such as LoadPage continue at once, so the page load starts while the
        /// 100 ms flash is still running.
        /// </summary>
        async void UpdateSelectedItemColor(object obj)
        {
            var selectedGrid = obj as Grid;

            object resourceColor;
            // Each resource key must resolve to a boxed Color, because the value is unboxed
            // straight to Color.
            Application.Current.Resources.TryGetValue("Gray-100", out resourceColor);
            selectedGrid.BackgroundColor = (Color)resourceColor;

            // The tapped row's labels get PrimaryColor and every other row's labels get Gray-900,
            // so exactly one row reads as selected.
            foreach (var childGrid in this.MenuContainer.Children.OfType<Grid>())
            {
                foreach (var label in childGrid.Children.OfType<Label>())
                {
                    if (selectedGrid == childGrid)
                    {
                        object labelColor;
                        Application.Current.Resources.TryGetValue("PrimaryColor", out labelColor);
                        label.TextColor = (Color)labelColor;
                    }
                    else
                    {
                        object labelColor;
                        Application.Current.Resources.TryGetValue("Gray-900", out labelColor);
                        label.TextColor = (Color)labelColor;
                    }
                }
            }

            // The background stays Gray-100 for 100 ms as tap feedback and then returns to
            // Gray-White. The label colours remain as the selection marker.
            await Task.Delay(100);
            object gridColor;
            Application.Current.Resources.TryGetValue("Gray-White", out gridColor);
            selectedGrid.BackgroundColor = (Color)gridColor;
        }

        #endregion
    }
}
