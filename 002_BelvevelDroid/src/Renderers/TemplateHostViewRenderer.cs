/*
 * Hosts a whole Xamarin.Forms Page inside a TemplateHostView on Android. When the element changes,
 * the renderer takes the host's Template page, reuses or creates that page's Android renderer,
 * parents the page to the nearest enclosing Page and adopts the page's native view as its own
 * control. If there is no template, it shows a placeholder TextView instead. On dispose, it
 * removes the last fragment from the activity's support fragment manager and detaches its native
 * view, then lets the base clean up.
 */
using Android.Content;
using Android.Widget;
using System;
using System.Collections.Generic;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ExportRenderer(typeof(Belvevel.AppLayout.Controls.TemplateHostView), typeof(Belvevel.Droid.Renderers.TemplateHostViewRenderer))]

namespace Belvevel.Droid.Renderers
{
    public class TemplateHostViewRenderer : ViewRenderer
    {
        public TemplateHostViewRenderer(Context context) : base(context)
        {
        }

        internal IVisualElementRenderer GetNativeView(Xamarin.Forms.Page formsView, AppLayout.Controls.TemplateHostView parent)
        {
            // A null page returns null, and OnElementChanged then shows the placeholder text.
            if (formsView == null)
                return null;
            // An existing renderer for the page is reused. Otherwise a new one is created with
            // this view's context and stored on the page, so later lookups find the same renderer.
            var formsViewRenderer = Xamarin.Forms.Platform.Android.Platform.GetRenderer(formsView);
            if (formsViewRenderer == null)
            {
                formsViewRenderer = Xamarin.Forms.Platform.Android.Platform.CreateRendererWithContext(formsView, Context);
                Xamarin.Forms.Platform.Android.Platform.SetRenderer(formsView, formsViewRenderer);
            }
            formsView.Parent = GetPage(parent);
            // A nominal 1x1 layout gives the page non-empty bounds right away.
            formsView.Layout(new Xamarin.Forms.Rectangle(0, 0, 1, 1));
            return formsViewRenderer;
        }

        protected override void Dispose(bool disposing)
        {
            // A zero Handle means the Java peer is already gone, so the fragment and view cleanup
            // is skipped.
            if (Control != null && Control.Handle != IntPtr.Zero)
            {
                var fragmentManager = (Control.Context as Android.Support.V4.App.FragmentActivity).SupportFragmentManager;
                if (fragmentManager != null)
                    fragmentManager.BeginTransaction().Remove(fragmentManager.Fragments[fragmentManager.Fragments.Count - 1]).Commit();
                Control?.RemoveFromParent();
            }
            base.Dispose(disposing);
        }

        protected override void OnElementChanged(Xamarin.Forms.Platform.Android.ElementChangedEventArgs<Xamarin.Forms.View> e)
        {
            base.OnElementChanged(e);

            var controller = e.NewElement as AppLayout.Controls.TemplateHostView;
            var nativeView = GetNativeView(controller?.Template, controller);
            if (nativeView != null)
                SetNativeControl(nativeView.View);
            else
                SetNativeControl(new TextView(Context) { Text = "There is no loaded page" });
        }

        /// <summary>
        /// Walks up the Parent chain and returns the element itself or its first ancestor that is a
        /// Page. The loop's only exit is finding a Page.
        /// </summary>
        private static Xamarin.Forms.Page GetPage(Xamarin.Forms.VisualElement element)
        {
            while (true)
            {
                if (element is Xamarin.Forms.Page)
                    return element as Xamarin.Forms.Page;
                element = element.Parent as Xamarin.Forms.VisualElement;
            }
        }
    }
}
