/*
 * Builds the compiled XAML page, then binds it to an AddContactViewModel wrapping whatever model
 * object the caller passes.
 */
using Belvevel.ViewModels.Forms;
using Xamarin.Forms.Xaml;

namespace Belvevel.Views.Forms
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class AddContactPage
	{
        public AddContactPage(object model)
		{
			InitializeComponent ();
            BindingContext = new AddContactViewModel(model);
		}
	}
}
