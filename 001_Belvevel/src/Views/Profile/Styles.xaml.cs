/*
 * A Xamarin.Forms resource dictionary whose entries come from the compiled XAML resource
 * registered above, loaded when an instance is constructed.
 */
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.Xaml;

[assembly: XamlResourceId("Belvevel.Views.Profile.Styles.xaml", "Views/Profile/Styles.xaml", typeof(Belvevel.Views.Profile.Styles))]
namespace Belvevel.Views.Profile
{
	[Preserve(AllMembers = true)]
	[XamlFilePath("Views\\Profile\\Styles.xaml")]
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class Styles : ResourceDictionary
	{
		public Styles()
		{
			// Fills this dictionary from the XAML; without this call the dictionary stays empty.
			InitializeComponent();
		}
	}
}
