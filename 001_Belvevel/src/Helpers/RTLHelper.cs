/*
 * Gives views attached Margin and CornerRadius properties that are written in left-to-right terms.
 * Whenever either one changes, its value is copied onto the view's real Margin or onto SfBorder's
 * CornerRadius, with left and right mirrored when the device flows right to left.
 */
using Syncfusion.XForms.Border;
using Xamarin.Forms;

namespace Belvevel.Helpers
{
    /// <summary>
    /// Margins and corner radii given for left-to-right, mirrored when the device reads right to left.
    /// </summary>
    public static class RTLHelper
    {
        public static readonly BindableProperty MarginProperty = BindableProperty.CreateAttached("Margin", typeof(Thickness), typeof(RTLHelper), default(Thickness), propertyChanged: OnMarginChanged);

        public static readonly BindableProperty CornerRadiusProperty = BindableProperty.CreateAttached("CornerRadius", typeof(Thickness), typeof(RTLHelper), default(Thickness), propertyChanged: OnCornerRadiusChanged);

        /// <summary>
        /// The direction is read at each change, so values already set are not mirrored again if
        /// the direction changes later.
        /// </summary>
        public static bool IsRTL => Device.FlowDirection == FlowDirection.RightToLeft;

        public static Thickness GetMargin(BindableObject view) => (Thickness)view.GetValue(MarginProperty);

        public static void SetMargin(BindableObject view, Thickness value) => view.SetValue(MarginProperty, value);

        public static Thickness GetCornerRadius(BindableObject view) => (Thickness)view.GetValue(CornerRadiusProperty);

        public static void SetCornerRadius(BindableObject view, Thickness value) => view.SetValue(CornerRadiusProperty, value);

        static void OnMarginChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var margin = (Thickness)newValue;
            // Left and right swap. For example, Thickness(10, 0, 20, 0) becomes (20, 0, 10, 0) in
            // right-to-left.
            bindable.SetValue(View.MarginProperty, IsRTL ? new Thickness(margin.Right, margin.Top, margin.Left, margin.Bottom) : margin);
        }

        static void OnCornerRadiusChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // The four radii run top-left, top-right, bottom-left, bottom-right.
            var radius = (Thickness)newValue;
            // Each corner swaps with its opposite on the same edge. For example, (8, 0, 0, 0),
            // which rounds only the top-left corner, becomes (0, 8, 0, 0), which rounds only the
            // top-right.
            bindable.SetValue(SfBorder.CornerRadiusProperty, IsRTL ? new Thickness(radius.Top, radius.Left, radius.Bottom, radius.Right) : radius);
        }
    }
}
