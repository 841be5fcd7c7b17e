/*
 * Shows one page at a time inside a drawer layout. LoadPage builds the page type named by the
 * template through reflection, wraps it in a NavigationPage and puts it in a new host view. The
 * host is sized to the main page minus the safe-area height. OnSizeAllocated remembers the last
 * size it handled, resizes the top safe-area spacer when the orientation changes, and on iOS lays
 * the hosted page out again.
 */
using Belvevel.AppLayout.Controls;
using Belvevel.AppLayout.Models;
using System;
using System.Reflection;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Belvevel.AppLayout.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    
    public partial class HomePage : ContentPage
    {
        /// <summary>
        /// Last size handled by OnSizeAllocated; starting at zero makes the first real allocation
        /// count as a change.
        /// </summary>
        double width = 0;
        double height = 0;
        /// <summary>
        /// Replaced on every LoadPage; OnSizeAllocated reads its Template, so it must be set before
        /// a size pass.
        /// </summary>
        TemplateHostView hostView;
        
        
        public HomePage(Template loadPageTemplate)
        {
            InitializeComponent();
            LoadPage(loadPageTemplate);
        }

        public void LoadPage(Template template)
        {
            myHostViewContainer.Children.Clear();
            hostView = new TemplateHostView();
            hostView.VerticalOptions = LayoutOptions.FillAndExpand;
            hostView.HorizontalOptions = LayoutOptions.FillAndExpand;
            // The safe-area height is taken off the main page height, e.g. 800 minus 44 gives 756.
            hostView.HeightRequest=myHostViewContainer.HeightRequest = Application.Current.MainPage.Height - AppSettings.Instance.SafeAreaHeight;
            hostView.WidthRequest=myHostViewContainer.WidthRequest = Application.Current.MainPage.Width;
            
            titleView.Title =template.Name;
            Type classType = typeof(App);
            // Builds the type name from "Belvevel." plus PageName; with no match classType is null
            // and CreateInstance throws.
            classType = classType.GetTypeInfo().Assembly.GetType("Belvevel."+template.PageName);
            var classInstance = (Page)Activator.CreateInstance (classType);
            hostView.Template =new NavigationPage(classInstance);
            myHostViewContainer.Children.Add(hostView);
            // Closes the drawer a menu row was picked from; the constructor's load leaves it closed.
            if (navigationDrawer.IsOpen)
                navigationDrawer.ToggleDrawer();
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            if (Device.RuntimePlatform == "UWP")
                return;
            if (AppSettings.Instance.IsSafeAreaEnabled && (width != this.width || height != this.height))
            {
                var topPadding =AppSettings.Instance.SafeAreaHeight;
                this.width = width;
                this.height = height;
                // Portrait keeps the spacer at the safe-area height; landscape collapses it to
                // zero.
                if (width < height)
                {                    
                    iOSSafeArea.Height = topPadding;                    
                }                
                else
                {
                    iOSSafeArea.Height = 0;
                }
                
                // The padding is subtracted in both orientations.
                if (Device.RuntimePlatform == "iOS")
                {                                                             
                    (hostView.Template as NavigationPage).CurrentPage.Layout(new Rectangle(0, 0, width, height - topPadding));
                }
            }
        }

        private void MenuButton_Clicked(object sender, EventArgs e)
        {
            navigationDrawer.ToggleDrawer();
        }
    }
}
