/*
 * Builds a client profile screen in code: an avatar button, name and contact rows, and a
 * horizontal file list, all bound to a ChatProfileViewModel set as binding context. The
 * constructor builds the layout, then picks the avatar by hour; each appearance runs the view
 * model's file-loading command, whose MyFiles and MyFilesViewVisible drive the list and its empty
 * notice.
 */
using System;
using System.Collections.Generic;
using FFImageLoading.Forms;
using Belvevel.Converters;
using Belvevel.ViewModels.Profile;
using Syncfusion.XForms.Border;
using Syncfusion.XForms.Buttons;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace Belvevel.Views.Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    /// <summary>
    /// Chat Profile XAML Page
    /// </summary>
    public partial class ChatProfilePage : ContentPage
    {
        private ChatProfilePage chatProfilePage;
        private Image ProfileImage;
        private Grid AvailableGrid, ClientNumberGrid, ContactGrid, SignatureGrid;
        private Xamarin.Forms.ScrollView ScrollView;

        public ChatProfilePage()
        {
            // Must run first: it creates ProfileImage and the view model that later steps use.
            InitializeComponent();
            #region Optimization
            CachedImage image = null;
            // Hours 0–5 and 17–23 use the first image, 6–16 the second. The hour is read once,
            // so both tests see the same hour.
            var hour = DateTime.Now.Hour;
            if (hour < 6 || hour > 16)
            {
                image = new CachedImage() { Source = "false_8_convert_87.jpg", Aspect = Aspect.AspectFill };
            }
            else
            {
                image = new CachedImage() { Source = "portrait_E_web7_editbw.jpg", Aspect = Aspect.AspectFill };
            }
            // Only the Source is copied into ProfileImage; the CachedImage itself never joins the
            // layout.
            ProfileImage.Source = image.Source;
            #endregion
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            ((ChatProfileViewModel)BindingContext).LoadMyFilesCommand.Execute(null);
        }

        private void InitializeComponent()
        {
            chatProfilePage = this;
            ProfileImage = new Image();
            AvailableGrid = new Grid();
            ClientNumberGrid = new Grid();
            ContactGrid = new Grid();
            SignatureGrid = new Grid();
            ScrollView = new Xamarin.Forms.ScrollView();

            INameScope nameScope = NameScope.GetNameScope(this) ?? new NameScope();
            NameScope.SetNameScope(this, nameScope);

            void RegisterName(string name, Element element)
            {
                nameScope.RegisterName(name, element);
                if (element.StyleId == null)
                {
                    element.StyleId = name;
                }
            }

            RegisterName("chatProfilePage", this);
            RegisterName("ProfileImage", ProfileImage);
            RegisterName("AvailableGrid", AvailableGrid);
            RegisterName("ClientNumberGrid", ClientNumberGrid);
            RegisterName("ContactGrid", ContactGrid);
            RegisterName("SignatureGrid", SignatureGrid);
            RegisterName("ScrollView", ScrollView);

            var styles = new ResourceDictionary();
            styles.SetAndLoadSource(new Uri("Styles.xaml", UriKind.RelativeOrAbsolute), "Views/Profile/Styles.xaml", typeof(ChatProfilePage).Assembly, null);
            var resources = new ResourceDictionary();
            resources.MergedDictionaries.Add(styles);
            resources.Add("VisibilityConverter", new Belvevel.Converters.VisibilityConverter());
            resources.Add("RetainerStatusColorConverter", new RetainerStatusToColorConverter());
            resources.Add("ColorConverter", new BooleanToColorConverter());
            Resources = resources;

            object FindStaticResource(string key)
            {
                if (Resources.TryGetValue(key, out var value))
                {
                    return value;
                }
                if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
                {
                    return value;
                }
                throw new KeyNotFoundException($"StaticResource not found for key {key}");
            }

            Label CreateLabel(int column, string styleKey)
            {
                var label = new Label { Style = (Style)FindStaticResource(styleKey) };
                Grid.SetColumn(label, column);
                return label;
            }

            BoxView CreateSeparator() => new BoxView { Style = (Style)FindStaticResource("SeparatorStyle") };

            void SetUpRow(Grid grid, params GridLength[] widths)
            {
                grid.Padding = new Thickness(16);
                grid.ColumnSpacing = 16;
                foreach (var width in widths)
                {
                    grid.ColumnDefinitions.Add(new ColumnDefinition { Width = width });
                }
            }

            void AddTap(Grid grid, string commandPath)
            {
                var tap = new TapGestureRecognizer { CommandParameter = grid };
                tap.SetBinding(TapGestureRecognizer.CommandProperty, commandPath);
                grid.GestureRecognizers.Add(tap);
            }

            SetDynamicResource(VisualElement.BackgroundColorProperty, "Gray-White");
            NavigationPage.SetHasNavigationBar(this, false);
            BindingContext = new ChatProfileViewModel();

            var contentLayout = new StackLayout { Spacing = 0 };
            var pageScrollView = new Xamarin.Forms.ScrollView();

            // Avatar
            ProfileImage.Style = (Style)FindStaticResource("AvatarIconStyle");
            var avatarShade = new BoxView { HeightRequest = 32, Opacity = 0.6, VerticalOptions = LayoutOptions.End };
            avatarShade.SetDynamicResource(VisualElement.BackgroundColorProperty, "Gray-Black");
            var avatarGrid = new Grid { HeightRequest = 120, WidthRequest = 120 };
            avatarGrid.Children.Add(ProfileImage);
            avatarGrid.Children.Add(avatarShade);

            var editButton = new SfButton { Margin = new Thickness(0, 10, 0, 0), HorizontalOptions = LayoutOptions.Center, WidthRequest = 120 };
            editButton.SetValue(SfButton.BackgroundColorProperty, Color.Transparent);
            editButton.SetDynamicResource(SfButton.BorderColorProperty, "Gray-White");
            editButton.SetValue(SfButton.BorderWidthProperty, 2d);
            editButton.SetBinding(SfButton.CommandProperty, "EditCommand");
            editButton.SetValue(SfBorder.CornerRadiusProperty, new Thickness(60));
            editButton.SetValue(SfButton.ContentProperty, avatarGrid);
            contentLayout.Children.Add(editButton);

            // Name
            var nameLabel = new Label
            {
                Margin = new Thickness(0, 10, 0, 10),
                FontFamily = (string)FindStaticResource("Montserrat-Bold"),
                FontSize = 16,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            nameLabel.SetBinding(Label.TextProperty, "Client.Name");
            nameLabel.SetDynamicResource(Label.TextColorProperty, "Gray-900");
            contentLayout.Children.Add(nameLabel);

            // Availability
            SetUpRow(AvailableGrid, GridLength.Auto, GridLength.Star, GridLength.Auto);
            AddTap(AvailableGrid, "AvailableCommand");
            var availableIcon = CreateLabel(0, "CommonProfileIconLabelStyle");
            availableIcon.Text = (string)FindStaticResource("Available");
            availableIcon.TextColor = (Color)FindStaticResource("Green");
            AvailableGrid.Children.Add(availableIcon);
            var availableLabel = CreateLabel(1, "CommonProfileLabelStyle");
            availableLabel.Text = "Available";
            AvailableGrid.Children.Add(availableLabel);
            contentLayout.Children.Add(AvailableGrid);
            contentLayout.Children.Add(CreateSeparator());

            // Client number
            SetUpRow(ClientNumberGrid, GridLength.Auto, GridLength.Star, GridLength.Auto);
            var clientNumberIcon = CreateLabel(0, "BelvevelProfileIconLabelStyle");
            clientNumberIcon.Text = (string)FindStaticResource("Hash");
            ClientNumberGrid.Children.Add(clientNumberIcon);
            var clientNumberLabel = CreateLabel(1, "CommonProfileLabelStyle");
            clientNumberLabel.SetBinding(Label.TextProperty, "Client.Number");
            ClientNumberGrid.Children.Add(clientNumberLabel);
            contentLayout.Children.Add(ClientNumberGrid);
            contentLayout.Children.Add(CreateSeparator());

            // Email
            var emailGrid = new Grid();
            SetUpRow(emailGrid, GridLength.Auto, GridLength.Star);
            var emailIcon = CreateLabel(0, "CommonProfileIconLabelStyle");
            emailIcon.Text = (string)FindStaticResource("Mail");
            emailGrid.Children.Add(emailIcon);
            var emailLabel = CreateLabel(1, "CommonProfileLabelStyle");
            emailLabel.SetBinding(Label.TextProperty, "Client.Email");
            emailGrid.Children.Add(emailLabel);
            contentLayout.Children.Add(emailGrid);
            contentLayout.Children.Add(CreateSeparator());

            // Phone
            var phoneGrid = new Grid();
            SetUpRow(phoneGrid, GridLength.Auto, GridLength.Star);
            var phoneIcon = CreateLabel(0, "CommonProfileIconLabelStyle");
            phoneIcon.Text = (string)FindStaticResource("VoiceCall");
            phoneGrid.Children.Add(phoneIcon);
            var phoneLabel = CreateLabel(1, "CommonProfileLabelStyle");
            phoneLabel.SetBinding(Label.TextProperty, "Client.PhoneNumber");
            phoneGrid.Children.Add(phoneLabel);
            contentLayout.Children.Add(phoneGrid);
            contentLayout.Children.Add(CreateSeparator());

            // Contact information
            SetUpRow(ContactGrid, GridLength.Auto, GridLength.Star, GridLength.Auto);
            AddTap(ContactGrid, "ContactCommand");
            var contactIcon = CreateLabel(0, "CommonProfileIconLabelStyle");
            contactIcon.Text = (string)FindStaticResource("Profile");
            ContactGrid.Children.Add(contactIcon);
            var contactLabel = CreateLabel(1, "CommonProfileLabelStyle");
            contactLabel.Text = "Contact Information";
            ContactGrid.Children.Add(contactLabel);
            var contactNext = CreateLabel(2, "CommonProfileIconLabelStyle");
            contactNext.HorizontalOptions = LayoutOptions.End;
            contactNext.Text = (string)FindStaticResource("Next");
            ContactGrid.Children.Add(contactNext);
            contentLayout.Children.Add(ContactGrid);
            contentLayout.Children.Add(CreateSeparator());

            // eSignature
            SetUpRow(SignatureGrid, GridLength.Auto, GridLength.Star, GridLength.Auto);
            AddTap(SignatureGrid, "SignatureCommand");
            var signatureIcon = CreateLabel(0, "BelvevelProfileIconLabelStyle");
            signatureIcon.Text = (string)FindStaticResource("Pen");
            SignatureGrid.Children.Add(signatureIcon);
            var signatureLabel = CreateLabel(1, "CommonProfileLabelStyle");
            signatureLabel.Text = "eSignature";
            SignatureGrid.Children.Add(signatureLabel);
            var signatureNext = CreateLabel(2, "CommonProfileIconLabelStyle");
            signatureNext.HorizontalOptions = LayoutOptions.End;
            signatureNext.Text = (string)FindStaticResource("Next");
            SignatureGrid.Children.Add(signatureNext);
            contentLayout.Children.Add(SignatureGrid);
            contentLayout.Children.Add(CreateSeparator());

            // My files header
            var filesHeader = new StackLayout { Padding = new Thickness(16, 16, 8, 0), Orientation = StackOrientation.Horizontal };
            var filesHeaderLabel = new Label
            {
                FontFamily = (string)FindStaticResource("Montserrat-SemiBold"),
                FontSize = 12,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                LineHeight = 1.5,
                Text = "MY FILES",
                VerticalOptions = LayoutOptions.Center
            };
            filesHeaderLabel.SetDynamicResource(Label.TextColorProperty, "Gray-800");
            filesHeader.Children.Add(filesHeaderLabel);
            contentLayout.Children.Add(filesHeader);

            // My files list
            ScrollView.HorizontalScrollBarVisibility = ScrollBarVisibility.Never;
            ScrollView.Orientation = ScrollOrientation.Horizontal;
            var filesLayout = new StackLayout { Padding = new Thickness(16, 8, 16, 16), Orientation = StackOrientation.Horizontal, Spacing = 16 };
            filesLayout.SetBinding(VisualElement.IsVisibleProperty, "MyFilesViewVisible");
            filesLayout.SetBinding(BindableLayout.ItemsSourceProperty, "MyFiles");
            var fileTemplate = LoadDataTemplate();
            BindableLayout.SetItemTemplate(filesLayout, fileTemplate);
            ScrollView.Content = filesLayout;
            contentLayout.Children.Add(ScrollView);

            // No files notice
            var noFilesLayout = new StackLayout();
            noFilesLayout.SetBinding(VisualElement.IsVisibleProperty, "MyFilesViewVisible", converter: (IValueConverter)FindStaticResource("VisibilityConverter"));
            var noFilesLabel = new Label
            {
                Padding = new Thickness(16, 0, 16, 16),
                Text = "No Files Found.",
                LineHeight = Device.RuntimePlatform == Device.Android ? 1.5 : -1
            };
            noFilesLabel.SetDynamicResource(Label.TextColorProperty, "Gray-700");
            noFilesLayout.Children.Add(noFilesLabel);
            contentLayout.Children.Add(noFilesLayout);

            pageScrollView.Content = contentLayout;
            Content = pageScrollView;
        }
    }
}
