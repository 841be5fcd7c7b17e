/*
 * Resource dictionary whose XAML is compiled at build time and loaded by its constructor.
 */
using Xamarin.Forms.Xaml;

namespace Belvevel.Views.ContactUs
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Styles : Xamarin.Forms.ResourceDictionary
    {
        public Styles()
        {
            InitializeComponent();
        }
    }
}
