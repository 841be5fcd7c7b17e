/*
 * Resource dictionary whose entries come from its paired XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Internals;

namespace Belvevel.Views.AboutUs
{
	[Preserve(AllMembers = true)]
	public partial class Styles : ResourceDictionary
	{
		
		public Styles ()
		{
			// Loads the XAML-declared resources; without this call the dictionary stays empty.
			InitializeComponent ();
		}
	}
}
