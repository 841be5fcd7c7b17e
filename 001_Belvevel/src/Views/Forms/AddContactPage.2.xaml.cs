/*
 * Builds a contact form in code: title, name, email, phone and birth-date controls bound to the
 * binding context, shown in a card above a button bound to SaveCommand.
 */
using System;

using Xamarin.Forms;
using Belvevel.ViewModels;
using Xamarin.Forms.Xaml;
using System.Windows.Input;
using System.Collections.Generic;
using System.Reflection;
using Belvevel.Controls;
using Syncfusion.XForms.Border;
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.ComboBox;


namespace Belvevel.Views.Forms
{
    public partial class AddContactPage : ContentPage
    {
        /// <summary>
        /// Set from the locally built controls at the end of InitializeComponent.
        /// </summary>
        private SfComboBox TitlePicker;
        private BorderlessEntry nameEntry, emailEntry, phoneEntry;
        private CalenderDatePicker dobDatePicker;

        public AddContactPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Resources is assigned before any lookup, since FindResource checks the page's resources
        /// first and only then falls back to the application's resources.
        /// </summary>
        private void InitializeComponent()
        {
            var styles = new ResourceDictionary();
            styles.SetAndLoadSource(new Uri("Styles.xaml", UriKind.RelativeOrAbsolute), "Views/Forms/Styles.xaml", typeof(AddContactPage).GetTypeInfo().Assembly, null);
            var resources = new ResourceDictionary();
            resources.MergedDictionaries.Add(styles);
            resources.Add("ColorConverter", new Belvevel.Converters.BooleanToColorConverter());
            Resources = resources;

            Title = "Details Form";
            SetDynamicResource(BackgroundColorProperty, "Gray-100");
            NavigationPage.SetHasNavigationBar(this, false);

            var focusConverter = (IValueConverter)FindResource("ColorConverter");

            // Title
            var titleLabel = new Label
            {
                FontFamily = FindString("Montserrat-Medium"),
                FontSize = 12,
                Text = "Title"
            };
            Grid.SetRow(titleLabel, 0);
            Grid.SetColumn(titleLabel, 0);
            titleLabel.SetDynamicResource(Label.TextColorProperty, "Gray-800");

            var dropDownIcon = new Label
            {
                Margin = new Thickness(0),
                FontFamily = FindString("FontIcons"),
                FontSize = 16,
                HorizontalTextAlignment = TextAlignment.Center,
                Text = FindString("DropDownButtonIcon"),
                VerticalTextAlignment = TextAlignment.Center
            };
            dropDownIcon.SetDynamicResource(Label.TextColorProperty, "Gray-600");

            var titleComboBox = new SfComboBox
            {
                Style = (Style)FindResource("ComboBoxStyle"),
                Watermark = "Title",
                ComboBoxSource = new List<string> { "Mr", "Mrs", "Miss", "Ms", "Sir", "Dr" },
                DropDownButtonSettings = new DropDownButtonSettings
                {
                    Width = 30,
                    Height = 30,
                    View = dropDownIcon
                }
            };
            titleComboBox.SetBinding(SfComboBox.SelectedItemProperty, "Contact.Title");

            var titleBorder = new SfBorder
            {
                Margin = new Thickness(0, 4),
                Style = (Style)FindResource("ComboBorderStyle"),
                Content = titleComboBox
            };

            // Name
            var nameLabel = new Label
            {
                FontFamily = FindString("Montserrat-Medium"),
                FontSize = 12,
                Text = "Name"
            };
            Grid.SetRow(nameLabel, 0);
            Grid.SetColumn(nameLabel, 1);
            nameLabel.SetDynamicResource(Label.TextColorProperty, "Gray-800");

            var nameInput = new BorderlessEntry
            {
                Margin = new Thickness(12, 0),
                FontSize = 16,
                HeightRequest = 40,
                Placeholder = "Enter Name"
            };
            nameInput.SetDynamicResource(Entry.PlaceholderColorProperty, "Gray-700");
            nameInput.SetBinding(Entry.TextProperty, "Contact.Name");
            nameInput.SetDynamicResource(Entry.TextColorProperty, "Gray-900");

            var nameBorder = new SfBorder
            {
                Margin = new Thickness(0, 4),
                CornerRadius = new Thickness(4),
                Content = nameInput
            };
            nameBorder.SetDynamicResource(SfBorder.BackgroundColorProperty, "Gray-White");
            nameBorder.SetBinding(SfBorder.BorderColorProperty, new Binding("IsFocused", converter: focusConverter, converterParameter: "3", source: nameInput));

            // Email
            var emailLabel = new Label
            {
                FontFamily = FindString("Montserrat-Medium"),
                FontSize = 12,
                Text = "Email"
            };
            emailLabel.SetDynamicResource(Label.TextColorProperty, "Gray-800");

            var emailInput = new BorderlessEntry
            {
                Margin = new Thickness(12, 0),
                FontSize = 16,
                HeightRequest = 40,
                Placeholder = "Enter Email"
            };
            emailInput.SetDynamicResource(Entry.PlaceholderColorProperty, "Gray-700");
            emailInput.SetBinding(Entry.TextProperty, "Contact.Email");
            emailInput.SetDynamicResource(Entry.TextColorProperty, "Gray-900");

            var emailBorder = new SfBorder
            {
                Margin = new Thickness(0, 4),
                CornerRadius = new Thickness(4),
                Content = emailInput
            };
            emailBorder.SetDynamicResource(SfBorder.BackgroundColorProperty, "Gray-White");
            emailBorder.SetBinding(SfBorder.BorderColorProperty, new Binding("IsFocused", converter: focusConverter, converterParameter: "3", source: emailInput));

            // Phone
            var phoneLabel = new Label
            {
                FontFamily = FindString("Montserrat-Medium"),
                FontSize = 12,
                Text = "Phone"
            };
            phoneLabel.SetDynamicResource(Label.TextColorProperty, "Gray-800");

            var phoneInput = new BorderlessEntry
            {
                Margin = new Thickness(12, 0),
                FontSize = 16,
                HeightRequest = 40,
                Keyboard = Keyboard.Numeric,
                Placeholder = "Enter Phone Number"
            };
            phoneInput.SetDynamicResource(Entry.PlaceholderColorProperty, "Gray-700");
            phoneInput.SetBinding(Entry.TextProperty, "Contact.PhoneNumber");
            phoneInput.SetDynamicResource(Entry.TextColorProperty, "Gray-900");

            var phoneBorder = new SfBorder
            {
                Margin = new Thickness(0, 4),
                CornerRadius = new Thickness(4),
                Content = phoneInput
            };
            phoneBorder.SetDynamicResource(SfBorder.BackgroundColorProperty, "Gray-White");
            phoneBorder.SetBinding(SfBorder.BorderColorProperty, new Binding("IsFocused", converter: focusConverter, converterParameter: "3", source: phoneInput));

            // Date of birth
            var dobLabel = new Label
            {
                FontFamily = FindString("Montserrat-Medium"),
                FontSize = 12,
                Text = "Date of Birth"
            };
            Grid.SetRow(dobLabel, 0);
            Grid.SetColumn(dobLabel, 0);
            dobLabel.SetDynamicResource(Label.TextColorProperty, "Gray-800");

            var dobPicker = new CalenderDatePicker
            {
                FontSize = 16,
                Format = "dd/MM/yyyy"
            };
            dobPicker.SetDynamicResource(DatePicker.TextColorProperty, "Gray-900");
            dobPicker.SetBinding(DatePicker.DateProperty, "Dob", BindingMode.TwoWay);

            var dobBorder = new SfBorder
            {
                Margin = new Thickness(0),
                Style = (Style)FindResource("ComboBorderStyle"),
                Content = dobPicker
            };
            Grid.SetRow(dobBorder, 1);

            var dobGrid = new Grid
            {
                Margin = new Thickness(0, 4),
                Padding = new Thickness(0),
                ColumnSpacing = 16,
                RowSpacing = 4
            };
            dobGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            dobGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            dobGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            dobGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            dobGrid.Children.Add(dobLabel);
            dobGrid.Children.Add(dobBorder);

            var formStack = new StackLayout { Spacing = 0 };
            formStack.SetDynamicResource(BackgroundColorProperty, "Gray-White");
            formStack.Children.Add(titleLabel);
            formStack.Children.Add(titleBorder);
            formStack.Children.Add(nameLabel);
            formStack.Children.Add(nameBorder);
            formStack.Children.Add(emailLabel);
            formStack.Children.Add(emailBorder);
            formStack.Children.Add(phoneLabel);
            formStack.Children.Add(phoneBorder);
            formStack.Children.Add(dobGrid);

            var card = new CustomShadowFrame
            {
                Margin = new Thickness(16, 24, 16, 32),
                Padding = new Thickness(16),
                CornerRadius = 4,
                HasShadow = true,
                HorizontalOptions = LayoutOptions.Center,
                WidthRequest = Device.Idiom == TargetIdiom.Phone ? -1 : 550,
                Content = formStack
            };
            card.SetDynamicResource(BackgroundColorProperty, "Gray-White");
            card.SetDynamicResource(Frame.BorderColorProperty, "Gray-White");

            var saveButton = new SfButton
            {
                HorizontalOptions = LayoutOptions.Center,
                Style = (Style)FindResource("SfButtonStyle"),
                Text = "Apply",
                WidthRequest = 245
            };
            Grid.SetRow(saveButton, 1);
            saveButton.SetBinding(SfButton.CommandProperty, "SaveCommand");
            saveButton.SetBinding(SfButton.CommandParameterProperty, ".");

            var pageGrid = new Grid();
            pageGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            pageGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            pageGrid.Children.Add(card);
            pageGrid.Children.Add(saveButton);

            var scrollView = new ScrollView
            {
                HorizontalOptions = new OnIdiom<LayoutOptions> { Default = LayoutOptions.Center, Phone = LayoutOptions.FillAndExpand },
                VerticalOptions = new OnIdiom<LayoutOptions> { Default = LayoutOptions.CenterAndExpand, Phone = LayoutOptions.FillAndExpand },
                Content = pageGrid
            };

            TitlePicker = titleComboBox;
            nameEntry = nameInput;
            emailEntry = emailInput;
            phoneEntry = phoneInput;
            dobDatePicker = dobPicker;

            Content = scrollView;

            object FindResource(string key)
            {
                if (Resources.TryGetValue(key, out var value))
                {
                    return value;
                }
                return Application.Current.Resources[key];
            }

            string FindString(string key)
            {
                var value = FindResource(key);
                if (value is OnPlatform<string> platformValue)
                {
                    return platformValue;
                }
                return (string)value;
            }
        }
    }
}
