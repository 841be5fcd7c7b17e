/*
 * Builds, in code, the item template for a list on this page, where each item is a vertical stack:
 * a circular cached image, a name label and a status label. Each child binds to properties of the
 * item itself, but tapping the image reaches back to the page's view model. The status colour
 * depends on a ColorConverter entry in the page's own Resources. That entry is looked up each time
 * the template creates an item.
 */
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using Belvevel.Helpers;
using Belvevel.Models;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Belvevel.Services;
using Belvevel.ViewModels.Profile;
using FFImageLoading;
using Belvevel.Behaviors;
namespace Belvevel.Views.Profile
{
        [Preserve(AllMembers = true)]
        public partial class ChatProfilePage : ContentPage
        {
        /// <summary>
        /// The factory lambda runs once per created item, so every item gets its own controls and
        /// bindings.
        /// </summary>
        DataTemplate LoadDataTemplate() =>
        new DataTemplate(() =>
        {
            var stackLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
            };
            var imageLoader = new CachedImage
            {
                Transformations = { new CircleTransformation() },
                LoadingPlaceholder = Device.RuntimePlatform == Device.UWP ? "Assets/Icon.png" : "Icon.png",
                HeightRequest = 75,
                WidthRequest = 90
            };
            imageLoader.SetBinding(CachedImage.SourceProperty, new Binding("ImageUrl"));
            var gestureRecognizer = new TapGestureRecognizer();
            // With source set to the page, the path reaches the page's BindingContext rather than
            // the item's, so the view model's FileSelectedCommand runs.
            gestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.FileSelectedCommand", source: this));
            // The "." path passes the whole item as the command parameter.
            gestureRecognizer.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            imageLoader.GestureRecognizers.Add(gestureRecognizer);
            stackLayout.Children.Add(imageLoader);
            var nameLabel = new Label
            {
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                LineHeight = Device.RuntimePlatform == Device.Android ? 1.5 : -1,
                HorizontalOptions = LayoutOptions.Start,
                FontSize = 12,
                WidthRequest = 90,
                LineBreakMode = LineBreakMode.WordWrap,
            };
            // Dynamic resources follow later changes to these keys, unlike a one-time lookup.
            nameLabel.SetDynamicResource(Label.TextColorProperty, "Gray-800");
            nameLabel.SetDynamicResource(Label.FontFamilyProperty, "Montserrat-SemiBold");
            nameLabel.SetBinding(Label.TextProperty, new Binding("Name"));
            stackLayout.Children.Add(nameLabel);
            var statusButtonLabel = new Label
            {
                VerticalTextAlignment = TextAlignment.Center,
                LineHeight = Device.RuntimePlatform == Device.Android ? 1.5 : -1,
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                    FontSize = 12,
            };
            statusButtonLabel.SetDynamicResource(Label.FontFamilyProperty, "Montserrat-SemiBold");
            statusButtonLabel.SetBinding(Label.TextProperty, new Binding("Status"));
            // The same Status value drives both the text and, through the converter with parameter
            // "10", the colour.
            statusButtonLabel.SetBinding(Label.TextColorProperty, new Binding("Status", converter: (IValueConverter)Resources["ColorConverter"], converterParameter: "10"));
            stackLayout.Children.Add(statusButtonLabel);
            return stackLayout;
        });
    }
}
