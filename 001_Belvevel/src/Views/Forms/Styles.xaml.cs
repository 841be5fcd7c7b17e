/*
 * Code-behind of a compiled XAML resource dictionary; the constructor only loads its XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Belvevel.Views.Forms
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Styles : ResourceDictionary
    {
        public Styles()
        {
            InitializeComponent();
        }
    }
}
