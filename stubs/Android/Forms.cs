// Stand-in for Xamarin.Forms.Platform.Android (with Xamarin.Forms.Forms and ExportRendererAttribute,
// which live there) and Plugin.CurrentActivity. Forms.Init lets Xamarin.Forms run with no platform: the main
// thread is the one that calls Init (its SynchronizationContext is the main-thread queue), animations
// end at once, and alerts and action sheets go to the device stand-in through Forms.Alert/ActionSheet.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target) { }
    }

    public static class Forms
    {
        static readonly object subscriber = new object();

        // The device answers these as a phone's dialogs would; with no device, alerts are dismissed.
        public static Action<AlertArguments> Alert { get; set; }
        public static Action<ActionSheetArguments> ActionSheet { get; set; }

        public static void Init(global::Android.Content.Context activity, global::Android.OS.Bundle bundle)
        {
            Device.PlatformServices = new PlatformServices(activity.GetType().Assembly);
            Device.Info = new ScreenInfo();
            // The idiom is fixed to Phone here; on Android, Forms.Init chooses the idiom, such as
            // Phone or Tablet, from the device's screen.
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
            Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
            MessagingCenter.Unsubscribe<Page, AlertArguments>(subscriber, Page.AlertSignalName);
            MessagingCenter.Subscribe<Page, AlertArguments>(subscriber, Page.AlertSignalName,
                (page, args) => { if (Alert != null) Alert(args); else args.SetResult(false); });
            MessagingCenter.Unsubscribe<Page, ActionSheetArguments>(subscriber, Page.ActionSheetSignalName);
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(subscriber, Page.ActionSheetSignalName,
                (page, args) => { if (ActionSheet != null) ActionSheet(args); else args.SetResult(args.Cancel); });
        }

        class PlatformServices : IPlatformServices
        {
            readonly Assembly head;
            readonly Thread mainThread = Thread.CurrentThread;
            readonly SynchronizationContext main = SynchronizationContext.Current ?? new SynchronizationContext();

            public PlatformServices(Assembly head) => this.head = head;

            public bool IsInvokeRequired => Thread.CurrentThread != mainThread;
            public string RuntimePlatform => Device.Android;
            /// <summary>
            /// Always Light here; on Android the value follows the system's night mode setting.
            /// </summary>
            public OSAppTheme RequestedTheme => OSAppTheme.Light;

            public void BeginInvokeOnMainThread(Action action) => main.Post(_ => action(), null);

            public void StartTimer(TimeSpan interval, Func<bool> callback) =>
                Task.Delay(interval).ContinueWith(_ => BeginInvokeOnMainThread(() => { if (callback()) StartTimer(interval, callback); }));

            // The head's assembly and what it references (the shared app among them), so that the
            // Registrar and DependencyService find their [assembly: ExportRenderer] and [assembly: Dependency].
            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies()
                .Union(new[] { head }).Union(head.GetReferencedAssemblies().Select(Assembly.Load)).ToArray();

            /// <summary>
            /// Fixed numbers, with targetElementType and useOldSizes ignored; on Android the result
            /// can also depend on both of those arguments.
            /// </summary>
            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
            {
                switch (size)
                {
                    case NamedSize.Micro: return 10;
                    case NamedSize.Small: case NamedSize.Caption: return 12;
                    case NamedSize.Medium: case NamedSize.Body: case NamedSize.Subtitle: return 16;
                    case NamedSize.Large: case NamedSize.Header: return 20;
                    case NamedSize.Title: return 24;
                    default: return 14;
                }
            }

            public Color GetNamedColor(string name) => Color.Default;

            public Ticker CreateTicker() => new NoAnimationTicker();

            public string GetMD5Hash(string input)
            {
                using (var md5 = MD5.Create())
                    return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));
            }

            public string GetHash(string input) => GetMD5Hash(input);

            // Nothing is drawn: a leaf view asks for a fixed size within its constraints.
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) =>
                new SizeRequest(new Size(Math.Min(widthConstraint, 100), Math.Min(heightConstraint, 40)));

            // No image loading, browser, file store or process to quit on this device.
            public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => Task.FromResult<Stream>(null);
            public IIsolatedStorageFile GetUserStoreForApplication() => null;
            public void OpenUriAction(Uri uri) { }
            public void QuitApplication() { }
        }

        // SystemEnabled false makes every animation jump to its end.
        class NoAnimationTicker : Ticker
        {
            public override bool SystemEnabled => false;
            protected override void EnableTimer() { }
            protected override void DisableTimer() { }
        }

        class ScreenInfo : DeviceInfo
        {
            /// <summary>
            /// Screen size and scale are fixed here, not read from the device's display as they are
            /// on Android.
            /// </summary>
            public override Size PixelScreenSize => new Size(1080, 1920);
            public override Size ScaledScreenSize => new Size(360, 640);
            public override double ScalingFactor => 3;
        }

        class SystemResourcesProvider : ISystemResourcesProvider
        {
            /// <summary>
            /// An empty dictionary, so the Device.Styles keys, such as BodyStyle and TitleStyle,
            /// resolve to nothing here; on Android the provider fills them with styles built from
            /// the platform's text appearances.
            /// </summary>
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : global::Android.Support.V4.App.FragmentActivity
    {
        Application application;

        protected void LoadApplication(Application application)
        {
            this.application = application;
            Application.SetCurrentApplication(application);
            // Start is sent at once and no renderer is made for MainPage; on Android,
            // FormsAppCompatActivity sends Start from the activity's OnStart and builds the page's
            // renderers itself.
            application.SendStart();
        }

        // As the platform does: the top page handles Back (a NavigationPage pops), else the activity finishes.
        public override void OnBackPressed()
        {
            var page = application?.MainPage?.Navigation.ModalStack.LastOrDefault() ?? application?.MainPage;
            if (page == null || !page.SendBackButtonPressed())
                base.OnBackPressed();
        }
    }

    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement)
        {
            OldElement = oldElement;
            NewElement = newElement;
        }

        public TElement OldElement { get; }
        public TElement NewElement { get; }
    }

    public interface IVisualElementRenderer : IRegisterable, IDisposable
    {
        VisualElement Element { get; }
        global::Android.Views.View View { get; }
        void SetElement(VisualElement element);
    }

    public class VisualElementRenderer<TElement> : global::Android.Views.View, IVisualElementRenderer where TElement : VisualElement
    {
        public VisualElementRenderer(global::Android.Content.Context context) : base(context) { }

        public TElement Element { get; private set; }
        VisualElement IVisualElementRenderer.Element => Element;
        public global::Android.Views.View View => this;

        public void SetElement(VisualElement element)
        {
            var old = Element;
            Element = (TElement)element;
            OnElementChanged(new ElementChangedEventArgs<TElement>(old, Element));
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e) { }
    }

    public abstract class ViewRenderer<TView, TNativeView> : VisualElementRenderer<TView>
        where TView : View where TNativeView : global::Android.Views.View
    {
        protected ViewRenderer(global::Android.Content.Context context) : base(context) { }

        public TNativeView Control { get; private set; }

        /// <summary>
        /// This only stores the control; Xamarin.Forms also adds it to the renderer's own view
        /// hierarchy.
        /// </summary>
        protected void SetNativeControl(TNativeView control) => Control = control;
    }

    public abstract class ViewRenderer : ViewRenderer<View, global::Android.Views.View>
    {
        protected ViewRenderer(global::Android.Content.Context context) : base(context) { }
    }

    public abstract class EditTextRenderer<TView> : ViewRenderer<TView, global::Android.Widget.EditText> where TView : View
    {
        protected EditTextRenderer(global::Android.Content.Context context) : base(context) { }

        protected override void OnElementChanged(ElementChangedEventArgs<TView> e)
        {
            if (Control == null && e.NewElement != null)
                SetNativeControl(new global::Android.Widget.EditText(Context));
            base.OnElementChanged(e);
        }
    }

    public class EntryRenderer : EditTextRenderer<Entry> { public EntryRenderer(global::Android.Content.Context context) : base(context) { } }
    public class EditorRenderer : EditTextRenderer<Editor> { public EditorRenderer(global::Android.Content.Context context) : base(context) { } }
    public class DatePickerRenderer : EditTextRenderer<DatePicker> { public DatePickerRenderer(global::Android.Content.Context context) : base(context) { } }

    public static class Platform
    {
        // An element with a renderer is on the platform: its alerts are shown and it measures natively.
        static readonly BindableProperty RendererProperty = BindableProperty.CreateAttached("Renderer", typeof(IVisualElementRenderer), typeof(Platform), null,
            propertyChanged: (element, old, renderer) => ((VisualElement)element).IsPlatformEnabled = renderer != null);

        public static IVisualElementRenderer GetRenderer(VisualElement element) => (IVisualElementRenderer)element.GetValue(RendererProperty);

        public static void SetRenderer(VisualElement element, IVisualElementRenderer renderer) => element.SetValue(RendererProperty, renderer);

        // The renderer that the head exports for the element's type, else a plain one.
        public static IVisualElementRenderer CreateRendererWithContext(VisualElement element, global::Android.Content.Context context)
        {
            var renderer = Registrar.Registered.GetHandlerForObject<IVisualElementRenderer>(element, context)
                ?? new VisualElementRenderer<VisualElement>(context);
            renderer.SetElement(element);
            return renderer;
        }
    }

    public static class ViewExtensions
    {
        // Views have no parents here.
        public static void RemoveFromParent(this global::Android.Views.View view) { }
    }
}

namespace Plugin.CurrentActivity
{
    public interface ICurrentActivity
    {
        global::Android.App.Activity Activity { get; set; }
        void Init(global::Android.App.Activity activity, global::Android.OS.Bundle bundle);
    }

    public static class CrossCurrentActivity
    {
        public static ICurrentActivity Current { get; } = new CurrentActivity();

        // Android.App.Activity keeps Activity up to date as activities start and finish.
        class CurrentActivity : ICurrentActivity
        {
            public global::Android.App.Activity Activity { get; set; }
            public void Init(global::Android.App.Activity activity, global::Android.OS.Bundle bundle) => Activity = activity;
        }
    }
}
