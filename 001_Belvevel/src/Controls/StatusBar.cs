using Xamarin.Forms;

namespace Belvevel.Controls
{
    public enum StatusBarStyle
    {
        Default,
        LightText,
        DarkText
    }

    /// <summary>
    /// The status bar text colour a page asks for; the platform reads it from the page.
    /// </summary>
    public static class StatusBar
    {
        public static readonly BindableProperty StatusBarStyleProperty = BindableProperty.CreateAttached("StatusBarStyle", typeof(StatusBarStyle), typeof(StatusBar), StatusBarStyle.Default);

        public static StatusBarStyle GetStatusBarStyle(BindableObject view)
        {
            return (StatusBarStyle)view.GetValue(StatusBarStyleProperty);
        }

        public static void SetStatusBarStyle(BindableObject view, StatusBarStyle value)
        {
            view.SetValue(StatusBarStyleProperty, value);
        }
    }
}
