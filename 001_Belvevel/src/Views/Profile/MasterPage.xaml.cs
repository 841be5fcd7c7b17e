/*
 * Side menu view that builds its own MasterPageViewModel from the menu container and passes the
 * navigation drawer and template host given to it into that view model. Logging out puts a login
 * page below the first stacked page, then pops.
 */
using Belvevel.ViewModels;
using Belvevel.ViewModels.Profile;
using System;
using System.Linq;
using Belvevel.Views.Login;
using Syncfusion.SfNavigationDrawer.XForms;
using Belvevel.AppLayout.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Belvevel.Helpers;

namespace Belvevel.Views.Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [Preserve(AllMembers = true)]
    public partial class MasterPage : ContentView
    {
        private double width;
        private double height;
        public static readonly BindableProperty NavigationDrawerProperty = BindableProperty.Create("NavigationDrawer", typeof(SfNavigationDrawer), typeof(MasterPage), null);
        public static readonly BindableProperty TemplateHostViewProperty = BindableProperty.Create("TemplateHostView", typeof(TemplateHostView), typeof(MasterPage), null);
        /// <summary>
        /// Stores the drawer in the bindable property, then copies it into the view model; the cast
        /// relies on the constructor having set BindingContext.
        /// </summary>
        public SfNavigationDrawer NavigationDrawer { get { return (SfNavigationDrawer)GetValue(NavigationDrawerProperty); } set { SetValue(NavigationDrawerProperty, value); ((MasterPageViewModel)BindingContext).Drawer = value; } }
        public TemplateHostView TemplateHostView { get { return (TemplateHostView)GetValue(TemplateHostViewProperty); } set { SetValue(TemplateHostViewProperty, value); ((MasterPageViewModel)BindingContext).HostView = value; } }

        public MasterPage()
        {
            InitializeComponent();
            // menuContainer exists only after InitializeComponent, so the view model is created
            // afterwards.
            BindingContext = new MasterPageViewModel(menuContainer);
        }

        private async void OnLogoutButtonClicked(object sender, EventArgs e)
        {
            // The login page is inserted before popping, so it is already on the stack when the
            // current page is popped.
            Navigation.InsertPageBefore(new LoginPage(), Xamarin.Forms.Application.Current.MainPage.Navigation.NavigationStack.FirstOrDefault());
            await Navigation.PopAsync();
        }
    }
}
