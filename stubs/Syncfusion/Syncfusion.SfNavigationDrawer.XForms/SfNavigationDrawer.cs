// Stand-in for Syncfusion.SfNavigationDrawer.XForms.SfNavigationDrawer (package
// Syncfusion.SfNavigationDrawer.XForms): a grid that shows ContentView and, over it while the drawer
// is open, DrawerContentView. ToggleDrawer opens and closes the drawer.
using Xamarin.Forms;

namespace Syncfusion.SfNavigationDrawer.XForms
{
    public class SfNavigationDrawer : Grid
    {
        View contentView, drawerContentView;

        public View ContentView { get => contentView; set => Replace(ref contentView, value, true); }

        public View DrawerContentView { get => drawerContentView; set => Replace(ref drawerContentView, value, false); }

        public double DrawerHeaderHeight { get; set; }

        public bool IsOpen { get; private set; }

        public void ToggleDrawer()
        {
            IsOpen = !IsOpen;
            if (drawerContentView != null)
                drawerContentView.IsVisible = IsOpen;
        }

        void Replace(ref View field, View value, bool visible)
        {
            if (field != null)
                Children.Remove(field);
            field = value;
            if (value == null)
                return;
            value.IsVisible = visible || IsOpen;
            Children.Add(value);
        }
    }
}
