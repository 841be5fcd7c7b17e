/*
 * Fills a resource dictionary in code with icon glyph strings, a color, and styles for labels,
 * buttons, borders, entries, pickers, combo boxes and images.
 */
using Belvevel.Controls;
using Syncfusion.XForms.Border;
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.ComboBox;
using Syncfusion.XForms.Graphics;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Belvevel.Views.Profile
{
    public partial class Styles : ResourceDictionary
    {
        private void InitializeComponent()
        {
            Add("Transparent", Color.Transparent);
            Add("Edit", "\uE727");
            Add("Next", "\uE71A");
            Add("Home", "\uE706");
            Add("Interests", "\uE701");
            Add("ClearBookmark", "\uE734");
            Add("Activity", "\uE700");
            Add("Profile", "\uE70E");
            Add("Available", "\uE720");
            Add("Mail", "\uE725");
            Add("VoiceCall", "\uE71C");
            Add("Notification", "\uE700");
            Add("Help", "\uE72C");
            Add("Logout", "\uE702");
            Add("Hash", "\uE701");
            Add("Pen", "\uE700");
            Add("Info", "\uE703");
            Add("ContactUs", "\uE704");

            Add("ProfileBorderStyle", new Style(typeof(SfBorder))
            {
                Setters =
                {
                    new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Center },
                    new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Center },
                    new Setter { Property = SfBorder.BorderWidthProperty, Value = 0d },
                    new Setter { Property = SfBorder.CornerRadiusProperty, Value = new Thickness(24d) }
                }
            });

            Add("ProfileButtonStyle", new Style(typeof(SfButton))
            {
                Setters =
                {
                    new Setter { Property = SfButton.FontFamilyProperty, Value = GetStaticResource("FontIcons") },
                    new Setter { Property = SfButton.FontSizeProperty, Value = 14d },
                    new Setter { Property = SfButton.TextColorProperty, Value = new DynamicResource("Gray-600") },
                    new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Center },
                    new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Fill },
                    new Setter { Property = SfButton.HorizontalTextAlignmentProperty, Value = TextAlignment.Center },
                    new Setter { Property = SfButton.BorderWidthProperty, Value = 0d },
                    new Setter { Property = SfButton.BackgroundColorProperty, Value = new DynamicResource("Gray-White") },
                    new Setter { Property = SfBorder.CornerRadiusProperty, Value = new Thickness(4d) }
                }
            });

            Add("ProfileIconLabelStyle", new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter { Property = View.MarginProperty, Value = new Thickness(16d, 8d) },
                    new Setter { Property = Label.TextColorProperty, Value = new DynamicResource("Gray-600") },
                    new Setter { Property = Label.FontSizeProperty, Value = 18d },
                    new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Center },
                    new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Center },
                    new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Center },
                    new Setter { Property = Label.FontFamilyProperty, Value = GetStaticResource("FontIcons") }
                }
            });

            Add("BelvevelMasterIconLabelStyle", new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter { Property = View.MarginProperty, Value = new Thickness(16d) },
                    new Setter { Property = Label.TextColorProperty, Value = new DynamicResource("Gray-600") },
                    new Setter { Property = Label.FontSizeProperty, Value = 18d },
                    new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Center },
                    new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Center },
                    new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Center },
                    new Setter { Property = Label.FontFamilyProperty, Value = GetStaticResource("Belvevel") }
                }
            });

            Add("CommonProfileIconLabelStyle", new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter { Property = Label.TextColorProperty, Value = new DynamicResource("Gray-600") },
                    new Setter { Property = Label.FontSizeProperty, Value = 18d },
                    new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Center },
                    new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Center },
                    new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Center },
                    new Setter { Property = Label.FontFamilyProperty, Value = GetStaticResource("FontIcons") }
                }
            });

            Add("BelvevelProfileIconLabelStyle", new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter { Property = Label.TextColorProperty, Value = new DynamicResource("Gray-600") },
                    new Setter { Property = Label.FontSizeProperty, Value = 18d },
                    new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Center },
                    new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Center },
                    new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Center },
                    new Setter { Property = Label.FontFamilyProperty, Value = GetStaticResource("Belvevel") }
                }
            });

            Add("ProfileLabelStyle", new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter { Property = Label.FontFamilyProperty, Value = GetStaticResource("Montserrat-Medium") },
                    new Setter { Property = Label.FontSizeProperty, Value = 16d },
                    new Setter { Property = Label.TextColorProperty, Value = new DynamicResource("Gray-900") },
                    new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Center },
                    new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Start },
                    new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Center },
                    new Setter { Property = View.MarginProperty, Value = new Thickness(16d, 12d) },
                    new Setter { Property = VisualElement.BackgroundColorProperty, Value = GetStaticResource("Transparent") },
                    new Setter { Property = Label.LineHeightProperty, Value = Device.RuntimePlatform == Device.Android ? 1.5 : -1d },
                    new Setter { Property = Label.LineBreakModeProperty, Value = LineBreakMode.TailTruncation },
                    new Setter { Property = Label.MaxLinesProperty, Value = 2 }
                }
            });

            Add("CommonProfileLabelStyle", new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter { Property = Label.FontFamilyProperty, Value = GetStaticResource("Montserrat-Medium") },
                    new Setter { Property = Label.FontSizeProperty, Value = 16d },
                    new Setter { Property = Label.TextColorProperty, Value = new DynamicResource("Gray-900") },
                    new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Center },
                    new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Start },
                    new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Start },
                    new Setter { Property = Label.LineHeightProperty, Value = Device.RuntimePlatform == Device.iOS ? -1d : 1.5 }
                }
            });

            Add("SeparatorStyle", new Style(typeof(BoxView))
            {
                Setters =
                {
                    new Setter { Property = VisualElement.HeightRequestProperty, Value = 1d },
                    new Setter { Property = VisualElement.BackgroundColorProperty, Value = new DynamicResource("Gray-200") }
                }
            });

            Add("DropDownButtonIcon", "\uE70B");

            var gradientStartStop = new SfGradientStop();
            gradientStartStop.SetValue(SfGradientStop.OffsetProperty, 0d);
            ((IDynamicResourceHandler)gradientStartStop).SetDynamicResource(SfGradientStop.ColorProperty, "PrimaryColor");
            var gradientEndStop = new SfGradientStop();
            gradientEndStop.SetValue(SfGradientStop.OffsetProperty, 1d);
            ((IDynamicResourceHandler)gradientEndStop).SetDynamicResource(SfGradientStop.ColorProperty, "PrimaryGradient");
            var buttonGradient = new SfLinearGradientBrush();
            buttonGradient.GradientStops.Add(gradientStartStop);
            buttonGradient.GradientStops.Add(gradientEndStop);

            Add("SfButtonStyle", new Style(typeof(SfButton))
            {
                Setters =
                {
                    new Setter { Property = SfButton.BackgroundGradientProperty, Value = buttonGradient },
                    new Setter { Property = SfButton.TextColorProperty, Value = new DynamicResource("Gray-White") },
                    new Setter { Property = SfButton.FontFamilyProperty, Value = GetStaticResource("Montserrat-SemiBold") },
                    new Setter { Property = SfButton.BorderWidthProperty, Value = 0d },
                    new Setter { Property = SfButton.FontSizeProperty, Value = 16d },
                    new Setter { Property = VisualElement.HeightRequestProperty, Value = 40d },
                    new Setter { Property = SfBorder.CornerRadiusProperty, Value = new Thickness(20d) },
                    new Setter { Property = SfButton.VerticalTextAlignmentProperty, Value = TextAlignment.Center }
                }
            });

            Add("HeaderLabelStyle", new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter { Property = Label.FontFamilyProperty, Value = GetStaticResource("Montserrat-Bold") },
                    new Setter { Property = Label.FontSizeProperty, Value = 14d },
                    new Setter { Property = Label.LineHeightProperty, Value = 1.5 },
                    new Setter { Property = Label.TextColorProperty, Value = new DynamicResource("Gray-900") }
                }
            });

            Add("FormBorderStyle", new Style(typeof(SfBorder))
            {
                Setters =
                {
                    new Setter { Property = SfBorder.BorderColorProperty, Value = new DynamicResource("Gray-300") },
                    new Setter { Property = SfBorder.CornerRadiusProperty, Value = new Thickness(4d) },
                    new Setter { Property = Layout.PaddingProperty, Value = new Thickness(12d, 8d) },
                    new Setter { Property = View.MarginProperty, Value = new Thickness(0d, 8d) },
                    new Setter { Property = SfBorder.BackgroundColorProperty, Value = new DynamicResource("Gray-White") }
                }
            });

            Add("EntryTextStyle", new Style(typeof(BorderlessEntry))
            {
                Setters =
                {
                    new Setter { Property = Entry.FontFamilyProperty, Value = GetStaticResource("Montserrat-Regular") },
                    new Setter { Property = Entry.FontSizeProperty, Value = 16d },
                    new Setter { Property = Entry.TextColorProperty, Value = new DynamicResource("Gray-900") },
                    new Setter { Property = Entry.PlaceholderColorProperty, Value = new DynamicResource("Gray-700") }
                }
            });

            Add("DatePickerStyle", new Style(typeof(DatePicker))
            {
                Setters =
                {
                    new Setter { Property = DatePicker.FontFamilyProperty, Value = GetStaticResource("Montserrat-Regular") },
                    new Setter { Property = DatePicker.FontSizeProperty, Value = 16d },
                    new Setter { Property = DatePicker.TextColorProperty, Value = new DynamicResource("Gray-700") }
                }
            });

            Add("ComboBoxStyle", new Style(typeof(SfComboBox))
            {
                Setters =
                {
                    new Setter { Property = SfComboBox.FontFamilyProperty, Value = GetStaticResource("Montserrat-Regular") },
                    new Setter { Property = SfComboBox.TextSizeProperty, Value = 16d },
                    new Setter { Property = SfComboBox.TextColorProperty, Value = new DynamicResource("Gray-700") },
                    new Setter { Property = SfComboBox.ShowBorderProperty, Value = false },
                    new Setter { Property = SfComboBox.WatermarkColorProperty, Value = new DynamicResource("Gray-700") }
                }
            });

            Add("AvatarIconStyle", new Style(typeof(Image))
            {
                Setters =
                {
                    new Setter { Property = VisualElement.BackgroundColorProperty, Value = new DynamicResource("Gray-200") },
                    new Setter { Property = Image.AspectProperty, Value = Aspect.AspectFit },
                    new Setter { Property = Image.SourceProperty, Value = ImageSource.FromFile("userprofile.png") }
                }
            });
        }

        /// <summary>
        /// Looks up a resource in this dictionary or in the application resources.
        /// </summary>
        /// <param name="key">Resource key.</param>
        /// <returns>The resource value.</returns>
        private object GetStaticResource(string key)
        {
            // Keys in this dictionary win, so entries such as "Transparent" must be added before a
            // style that looks them up; other keys are read from the application resources.
            if (TryGetValue(key, out var value))
            {
                return value;
            }
            return Application.Current?.Resources[key];
        }
    }
}
