/*
 * Registers an Android renderer for every Xamarin.Forms Entry through ExportRenderer. The native
 * text field loses its background drawable, its text is centred vertically and its padding is
 * cleared.
 */
using Android.Content;
using Belvevel.Droid.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(Entry),typeof(BorderlessEntryRenderer))]
namespace Belvevel.Droid.Renderers
{
    public class BorderlessEntryRenderer : EntryRenderer
    {
        public BorderlessEntryRenderer() : base(Android.App.Application.Context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            base.OnElementChanged(e);
        
            if (Control != null)
            {
                Control.SetBackground(null);
                Control.Gravity = Android.Views.GravityFlags.CenterVertical;
                // Zero padding on all four sides lets the text sit flush with the bounds the Forms
                // layout gives the Entry.
                Control.SetPadding( 0, 0, 0, 0);
            }

        }
    }
}
