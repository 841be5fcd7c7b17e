/*
 * Code-behind for a content view whose layout lives in its XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Belvevel.Views.Tracking
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StatusTrackingView : ContentView
    {
        public StatusTrackingView()
        {
            // Builds the XAML-declared children; without this call the view renders empty.
            InitializeComponent();
        }
    }
}
