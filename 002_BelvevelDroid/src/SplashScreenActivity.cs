/*
 * Launcher activity that applies the splash theme in full screen and immediately starts
 * MainActivity. NoHistory keeps it off the back stack, so Back never returns to it.
 */
using Android.App;
using Android.OS;
using Android.Content;
using Android.Views;

namespace Belvevel.Droid
{
    [Activity(Theme = "@style/Theme.Splash", MainLauncher = true, NoHistory = true, Icon = "@drawable/icon")]
    public class SplashScreenActivity : Activity
    {
        protected override void OnCreate(Bundle bundle)
        {
            // XOR toggles the layout-stable and layout-fullscreen bits, so it clears them if they
            // were already set.
            this.Window.DecorView.SystemUiVisibility ^= (StatusBarVisibility)(SystemUiFlags.LayoutStable | SystemUiFlags.LayoutFullscreen);
            this.Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
            this.Window.SetFlags(WindowManagerFlags.Fullscreen, WindowManagerFlags.Fullscreen);
            base.OnCreate(bundle);
            StartActivity(typeof(MainActivity));
        }
    }
}
