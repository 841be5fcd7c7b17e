/*
 * Android entry activity. OnCreate initialises Xamarin.Forms and the current-activity plugin with
 * itself, then loads a new App; both Init calls come before LoadApplication, which needs Forms
 * ready.
 */
using Android.App;
using Android.OS;
using Plugin.CurrentActivity;
using Xamarin.Forms.Platform.Android;

namespace Belvevel.Droid
{
    [Activity(Label = "Belvevel", Icon = "@drawable/icon", Theme = "@style/MainTheme")]
    public class MainActivity : FormsAppCompatActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            global::Xamarin.Forms.Forms.Init(this, bundle);
            CrossCurrentActivity.Current.Init(this, bundle);
            LoadApplication(new App());
        }
    }
}
