/*
 * Exposes app-wide preferences as static properties backed by the settings plugin's cross-platform
 * store. Each property reads with GetValueOrDefault under a key equal to its own name, falling
 * back to a private static default, and writes with AddOrUpdateValue under that same key. Renaming
 * a property therefore changes its stored key and orphans any value saved under the old name.
 * ShowAllRequisitions adds a check on the current login: it reads as false unless the current user
 * is an admin, and its setter stores false for non-admin users.
 */
using Plugin.Settings.Abstractions;

namespace Belvevel
{
    /// <summary>
    /// This is the Settings static class that can be used in your Core solution or in any
    /// of your client applications. All settings are laid out the same exact way with getters
    /// and setters. 
    /// </summary>
    public static class Settings
    {
        /// <summary>
        /// Expression-bodied, so the plugin's Current instance is fetched on every access instead
        /// of being cached in a field.
        /// </summary>
        private static ISettings AppSettings => Plugin.Settings.CrossSettings.Current;

        public static bool RefreshParentView
        {
            // With nothing stored under this key, the getter returns RefreshViewDefaultValue,
            // which is false.
            get => AppSettings.GetValueOrDefault(nameof(RefreshParentView), RefreshViewDefaultValue);
            set => AppSettings.AddOrUpdateValue(nameof(RefreshParentView), value);
        }

        public static string StripePublishableKey
        {
            get => AppSettings.GetValueOrDefault(nameof(StripePublishableKey), StripePublishableDefaultValue);
            set => AppSettings.AddOrUpdateValue(nameof(StripePublishableKey), value);
        }

        public static bool ShowAllRequisitions
        {
            get
            {
                // LoginManager is checked before CurrentUser so that reading this setting before
                // sign-in returns false instead of throwing.
                if (App.LoginManager == null)
                    return false;

                if (App.LoginManager.CurrentUser == null)
                    return false;

                // An admin with nothing stored gets the default, true; a non-admin always gets
                // false, whatever value is stored.
                if (App.LoginManager.CurrentUser.IsAdmin)
                    return AppSettings.GetValueOrDefault(nameof(ShowAllRequisitions), ShowAllRequisitionsDefaultValue);
                else
                    return false;
            }
            set 
            {
                // For a non-admin, false is written regardless of the requested value, which
                // replaces any true stored earlier under this key.
                if (App.LoginManager.CurrentUser.IsAdmin)
                    AppSettings.AddOrUpdateValue(nameof(ShowAllRequisitions), value);
                else
                    AppSettings.AddOrUpdateValue(nameof(ShowAllRequisitions), false);
            }
        }

        public static int DefaultPageSize
        {
            // Falls back to 10 items per page until a value has been saved.
            get => AppSettings.GetValueOrDefault(nameof(DefaultPageSize), PageSizeDefaultValue);
            set => AppSettings.AddOrUpdateValue(nameof(DefaultPageSize), value);
        }

        public static string ReturnUri
        {
            get => AppSettings.GetValueOrDefault(nameof(ReturnUri), ReturnUriDefaultValue);
            set => AppSettings.AddOrUpdateValue(nameof(ReturnUri), value);
        }

        public static string CommonAuthority
        {
            get => AppSettings.GetValueOrDefault(nameof(CommonAuthority), CommonAuthorityDefaultValue);
            set => AppSettings.AddOrUpdateValue(nameof(CommonAuthority), value);
        }

        public static string ClientId
        {
            get => AppSettings.GetValueOrDefault(nameof(ClientId), AppClientIdSettingsDefaultValue);
            set => AppSettings.AddOrUpdateValue(nameof(ClientId), value);
        }

        public static string SyncFusionLicenseKey
        {
            get => AppSettings.GetValueOrDefault(nameof(SyncFusionLicenseKey), SyncFusionLicenseDefaultValue);
            set => AppSettings.AddOrUpdateValue(nameof(SyncFusionLicenseKey), value);
        }

        public static string WebApiBaseUrl
        {
            get => AppSettings.GetValueOrDefault(nameof(WebApiBaseUrl), ApiEndpointUrlDefault);
            set => AppSettings.AddOrUpdateValue(nameof(WebApiBaseUrl), value);
        }

        public static string WebApiResourceId
        {
            get => AppSettings.GetValueOrDefault(nameof(WebApiResourceId), WebApiResourceIdDefaultValue);
            set => AppSettings.AddOrUpdateValue(nameof(WebApiResourceId), value);
        }

        public static string BaseImageUrl
        {
            get => AppSettings.GetValueOrDefault(nameof(BaseImageUrl), BaseImageUrlDefaultValue);
            set => AppSettings.AddOrUpdateValue(nameof(BaseImageUrl), value);
        }

        /// <summary>
        /// These defaults are used only when a key has no stored value, so editing them does not
        /// change values already saved on a device.
        /// </summary>
        private static readonly string ApiEndpointUrlDefault = "https://app.example/api/";
        private static readonly string BaseImageUrlDefaultValue = "https://app.example/Images/";
        private static readonly string WebApiResourceIdDefaultValue = "YOUR_WEB_API_RESOURCE_ID";
        private static readonly string AppClientIdSettingsDefaultValue = "YOUR_CLIENT_ID";
        private static readonly string CommonAuthorityDefaultValue = "https://login.microsoftonline.com/common/";
        private static readonly string ReturnUriDefaultValue = "https://login.microsoftonline.com/common/oauth2/nativeclient";
        private static readonly string SyncFusionLicenseDefaultValue = "YOUR_SYNCFUSION_LICENSE_KEY";
        private static readonly int PageSizeDefaultValue = 10;
        private static readonly bool ShowAllRequisitionsDefaultValue = true;
        private static readonly bool RefreshViewDefaultValue = false;
        private static readonly string StripePublishableDefaultValue = "YOUR_STRIPE_PUBLISHABLE_KEY";
    }
}
