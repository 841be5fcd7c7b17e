/*
 * Registers an Android renderer for every Xamarin.Forms DatePicker that styles its native field
 * like the borderless Entry: no background, vertically centred text and no padding.
 */
using Android.Content;
using Belvevel.Droid.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(DatePicker),typeof(CalenderDatePickerRenderer))]
namespace Belvevel.Droid.Renderers
{
    public class CalenderDatePickerRenderer : DatePickerRenderer
    {
        /// <summary>
        /// Takes the context passed in by Xamarin.Forms, unlike the Entry and Editor renderers,
        /// which build their base with the application context.
        /// </summary>
        public CalenderDatePickerRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<DatePicker> e)
        {
            base.OnElementChanged(e);

            if (Control != null)
            {
                Control.SetBackground(null);
                Control.Gravity = Android.Views.GravityFlags.CenterVertical;
                Control.SetPadding(0, 0, 0, 0);
            }

        }
    }
}
