using Belvevel.AppLayout.Models;
using System;
using System.Reflection;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Belvevel.AppLayout.Views
{
    /// <summary>
    /// A pushed page that hosts the template's page under a title bar with a back button.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TemplateHostPage : ContentPage
    {
        readonly Template template;

        public TemplateHostPage(Template template)
        {
            InitializeComponent();
            this.template = template;
            titleView.Title = template.Name;
            // The page type is looked up by name in the App assembly and built with the model as
            // its one argument.
            Type classType = typeof(App).GetTypeInfo().Assembly.GetType("Belvevel." + template.PageName);
            hostView.Template = (Page)Activator.CreateInstance(classType, new object[] { template.Model });
        }

        protected override bool OnBackButtonPressed()
        {
            GoBack();
            return true;
        }

        private void BackButton_Clicked(object sender, EventArgs e)
        {
            GoBack();
        }

        /// <summary>
        /// Closes the page when the template's back function allows it.
        /// </summary>
        async void GoBack()
        {
            if (template.PageBackButtonPressedFunc == null || await template.PageBackButtonPressedFunc())
                await Navigation.PopAsync();
        }
    }
}
