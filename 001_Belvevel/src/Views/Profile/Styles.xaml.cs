using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.Xaml;

namespace Belvevel.Views.Profile
{
	[Preserve(AllMembers = true)]
	[XamlFilePath("Views\\Profile\\Styles.xaml")]
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class Styles : ResourceDictionary
	{
		public Styles()
		{
			// Fills this dictionary from Styles.xaml; without this call it stays empty.
			InitializeComponent();
		}
	}
}
