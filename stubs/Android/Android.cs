// Stand-in for Mono.Android: the Java, Android, Javax.Net.Ssl and Xamarin.Android.Net types that the
// head calls. There is no Android here: activities are plain objects that StartActivity creates and
// runs, views hold their settings, and HTTP goes through .NET's own handler.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Java.Lang
{
    public class Object : IDisposable
    {
        /// <summary>
        /// Every object gets the same fixed non-zero handle here; in Mono.Android, Handle is the
        /// JNI reference to the object's Java peer.
        /// </summary>
        public IntPtr Handle { get; private set; } = new IntPtr(1);

        public void Dispose()
        {
            Dispose(true);
            Handle = IntPtr.Zero;
        }

        protected virtual void Dispose(bool disposing) { }
    }
}

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        // Resource ids are fixed at build time here: nothing to update.
        public static void UpdateIdValues() { }
    }
}

namespace Android.Content
{
    public class Context : Java.Lang.Object
    {
        // As Android does: creates the activity, makes it the current one and runs its OnCreate.
        public void StartActivity(Type type)
        {
            // Here the activity is built and its OnCreate has run before StartActivity returns; on
            // Android, StartActivity only sends an intent, and the system creates the activity
            // later.
            var activity = (Android.App.Activity)Activator.CreateInstance(type);
            Android.App.Activity.Started(activity);
        }
    }
}

namespace Android.App
{
    public class Activity : Android.Content.Context
    {
        // Activities started and not finished, the current one last.
        static readonly List<Activity> stack = new List<Activity>();

        public Android.Views.Window Window { get; } = new Android.Views.Window();

        internal static void Started(Activity activity)
        {
            // A NoHistory activity leaves the stack once another one starts.
            stack.RemoveAll(a => ((ActivityAttribute)Attribute.GetCustomAttribute(a.GetType(), typeof(ActivityAttribute)))?.NoHistory == true);
            stack.Add(activity);
            Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity = activity;
            // Only OnCreate is called, with a null bundle; Android goes on to OnStart and
            // OnResume, which never run here.
            activity.OnCreate(null);
        }

        protected virtual void OnCreate(Android.OS.Bundle savedInstanceState) { }

        public virtual void OnBackPressed() => Finish();

        public void Finish()
        {
            stack.Remove(this);
            Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity = stack.Count > 0 ? stack[stack.Count - 1] : null;
        }
    }

    public static class Application
    {
        public static Android.Content.Context Context { get; } = new Android.Content.Context();
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public string Icon { get; set; }
        public string Label { get; set; }
    }
}

namespace Android.OS
{
    public class Bundle : Java.Lang.Object { }
}

namespace Android.Views
{
    public class View : Java.Lang.Object
    {
        public View(Android.Content.Context context) => Context = context;

        public Android.Content.Context Context { get; }
        public Android.Graphics.Drawables.Drawable Background { get; set; }
        public StatusBarVisibility SystemUiVisibility { get; set; }

        public void SetBackground(Android.Graphics.Drawables.Drawable background) => Background = background;

        // Nothing is drawn here, so padding has no effect.
        public void SetPadding(int left, int top, int right, int bottom) { }
    }

    public class Window
    {
        public View DecorView { get; } = new View(null);
        public WindowManagerFlags Flags { get; private set; }

        public void AddFlags(WindowManagerFlags flags) => Flags |= flags;

        public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask) => Flags = (Flags & ~mask) | (flags & mask);
    }

    [Flags] public enum GravityFlags { NoGravity = 0, CenterVertical = 16 }
    [Flags] public enum StatusBarVisibility { Visible = 0, Hidden = 1 }
    [Flags] public enum SystemUiFlags { Visible = 0, LayoutStable = 256, LayoutFullscreen = 1024 }
    [Flags] public enum WindowManagerFlags { Fullscreen = 1024, DrawsSystemBarBackgrounds = int.MinValue }
}

namespace Android.Graphics
{
    public struct Color
    {
        public int Argb;
        public static Color Transparent => new Color();
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object { }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Android.Graphics.Color color) => Color = color;
        public Android.Graphics.Color Color { get; }
    }
}

namespace Android.Widget
{
    public class TextView : Android.Views.View
    {
        public TextView(Android.Content.Context context) : base(context) { }
        public string Text { get; set; }
        public Android.Views.GravityFlags Gravity { get; set; }
    }

    public class EditText : TextView
    {
        public EditText(Android.Content.Context context) : base(context) { }
    }
}

namespace Android.Webkit
{
    public interface IValueCallback { }

    public class CookieManager
    {
        public static CookieManager Instance { get; } = new CookieManager();

        // No web view keeps cookies here.
        public void RemoveAllCookies(IValueCallback callback) { }
    }
}

namespace Android.Support.V4.App
{
    public class Fragment : Java.Lang.Object { }

    public class FragmentActivity : Android.App.Activity
    {
        public FragmentManager SupportFragmentManager { get; } = new FragmentManager();
    }

    public class FragmentManager
    {
        public IList<Fragment> Fragments { get; } = new List<Fragment>();

        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);
    }

    public class FragmentTransaction
    {
        readonly FragmentManager manager;
        readonly List<Fragment> removed = new List<Fragment>();

        internal FragmentTransaction(FragmentManager manager) => this.manager = manager;

        public FragmentTransaction Remove(Fragment fragment)
        {
            removed.Add(fragment);
            return this;
        }

        public int Commit()
        {
            // The fragments are removed at once and 0 is returned; Android's Commit schedules the
            // transaction on the main thread and returns a negative number unless the transaction
            // was added to the back stack.
            removed.ForEach(f => manager.Fragments.Remove(f));
            return 0;
        }
    }
}

namespace Android.Net
{
    // The head imports this namespace; nothing in it is used.
    internal static class NamespaceHolder { }
}

namespace Javax.Net.Ssl
{
    public class SSLSocketFactory : Java.Lang.Object { }

    public interface ISSLSession { }

    public interface IHostnameVerifier
    {
        bool Verify(string hostname, ISSLSession session);
    }

    public class HttpsURLConnection : Java.Lang.Object
    {
        public static IHostnameVerifier DefaultHostnameVerifier { get; set; }
    }
}

namespace Xamarin.Android.Net
{
    using Javax.Net.Ssl;

    // Sends through .NET's own handler. The device stand-in waits while RequestsInFlight > 0: a request
    // counts from its start on the main thread until its response has been read in full, back there.
    public class AndroidClientHandler : HttpClientHandler
    {
        static int requestsInFlight;

        public static int RequestsInFlight => Volatile.Read(ref requestsInFlight);

        /// <summary>
        /// SendAsync here never calls either hook, so overriding them has no effect;
        /// Xamarin.Android's handler calls them when it opens an HTTPS connection.
        /// </summary>
        protected virtual SSLSocketFactory ConfigureCustomSSLSocketFactory(HttpsURLConnection connection) => null;

        protected virtual IHostnameVerifier GetSSLHostnameVerifier(HttpsURLConnection connection) => null;

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            Interlocked.Increment(ref requestsInFlight);
            try
            {
                var response = await base.SendAsync(request, cancellationToken);
                await response.Content.LoadIntoBufferAsync();
                return response;
            }
            finally
            {
                Interlocked.Decrement(ref requestsInFlight);
            }
        }
    }
}
