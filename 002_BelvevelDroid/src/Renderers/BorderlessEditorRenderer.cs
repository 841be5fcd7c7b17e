/*
 * Registers an Android renderer for every Xamarin.Forms Editor through ExportRenderer; it gives
 * the native multi-line text view a transparent background.
 */
using Android.Content;
using Android.Graphics.Drawables;
using Belvevel.Droid.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(Editor), typeof(BorderlessEditorRenderer))]
namespace Belvevel.Droid.Renderers
{
    public class BorderlessEditorRenderer : EditorRenderer
    {
        /// <summary>
        /// Builds the base renderer with the application context, not with an activity context.
        /// </summary>
        public BorderlessEditorRenderer() :base (Android.App.Application.Context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Editor> e)
        {
            base.OnElementChanged(e);

            // The background is set only when the base call has produced a native control.
            if (Control != null)
            {
                Control.Background = new ColorDrawable(Android.Graphics.Color.Transparent);
            }

        }
    }
}
