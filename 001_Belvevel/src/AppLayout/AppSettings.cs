namespace Belvevel.AppLayout
{
    /// <summary>
    /// Layout settings shared by the pages; the safe area is the room a notch takes at the top.
    /// </summary>
    public class AppSettings
    {
        public static AppSettings Instance { get; } = new AppSettings();

        public bool IsSafeAreaEnabled { get; set; }

        public double SafeAreaHeight { get; set; }
    }
}
