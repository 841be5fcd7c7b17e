/*
 * Builds a page in code with a gradient header (status tracker, name label, PDF button) above a
 * shadowed list that picks an entry template per custom-field item, plus a draggable radial menu.
 * Lookups search the page's resources, including the merged Styles.xaml, before the application's.
 */
using Acr.UserDialogs;
using Belvevel.Controls;
using Belvevel.Converters;
using Belvevel.Helpers;
using Belvevel.Models;
using Belvevel.ViewModels;
using Belvevel.Views.Tracking;
using Plugin.Settings;
using Plugin.Settings.Abstractions;
using Syncfusion.ListView.XForms;
using Syncfusion.SfPdfViewer.XForms;
using Syncfusion.SfRadialMenu.XForms;
using Syncfusion.XForms.Border;
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.Graphics;
using System;
using System.Reflection;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Belvevel.Views.Forms
{
    public partial class MyFilePage : ContentPage
    {
        private MyFilePage myFilePage;
        private StatusTrackingView statusTrackingView;
        private SfButton viewPdfButton;
        private SfListView listView;
        private SfRadialMenu radialMenu;

        /// <summary>
        /// Builds the whole page in code. The six entry templates are handed to
        /// CustomFieldsDataTemplateSelector, which picks one per custom-field item. The footer
        /// template is registered alongside them.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ResourceDictionary();
            resources.MergedDictionaries.Add(LoadStyles());

            var textEntryTemplate = CreateTextEntryTemplate();
            resources.Add("textEntryTemplate", textEntryTemplate);
            var dateEntryTemplate = CreateDateTimeEntryTemplate();
            resources.Add("dateEntryTemplate", dateEntryTemplate);
            var decimalEntryTemplate = CreateDecimalEntryTemplate();
            resources.Add("decimalEntryTemplate", decimalEntryTemplate);
            var currencyEntryTemplate = CreateCurrencyEntryTemplate();
            resources.Add("currencyEntryTemplate", currencyEntryTemplate);
            var checkBoxEntryTemplate = CreateCheckBoxEntryTemplate();
            resources.Add("checkBoxEntryTemplate", checkBoxEntryTemplate);
            var ddlEntryTemplate = CreateDropDownEntryTemplate();
            resources.Add("ddlEntryTemplate", ddlEntryTemplate);
            var customFieldsFooterTemplate = SaveButtonTemplate;
            resources.Add("customFieldsFooterTemplate", customFieldsFooterTemplate);

            var customFieldsDataTemplateSelector = new CustomFieldsDataTemplateSelector
            {
                TextEntryTemplate = textEntryTemplate,
                DateTimeEntryTemplate = dateEntryTemplate,
                DecimalEntryTemplate = decimalEntryTemplate,
                CurrencyEntryTemplate = currencyEntryTemplate,
                CheckboxEntryTemplate = checkBoxEntryTemplate,
                DropDownEntryTemplate = ddlEntryTemplate
            };
            resources.Add("customFieldsDataTemplateSelector", customFieldsDataTemplateSelector);

            var visibilityConverter = new Belvevel.Converters.VisibilityConverter();
            resources.Add("VisibilityConverter", visibilityConverter);

            Resources = resources;
            myFilePage = this;
            SetDynamicResource(BackgroundColorProperty, "Gray-100");
            NavigationPage.SetHasNavigationBar(this, false);

            // Header
            var headerGrid = new Grid
            {
                RowSpacing = 0,
                HeightRequest = 200
            };
            headerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            headerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            var gradientBrush = new SfLinearGradientBrush();
            gradientBrush.GradientStops.Add(new SfGradientStop { Color = (Color)FindResource("Dull-Red"), Offset = 0 });
            gradientBrush.GradientStops.Add(new SfGradientStop { Color = (Color)FindResource("Deep-Purple"), Offset = 1 });
            var gradientView = new SfGradientView { BackgroundBrush = gradientBrush };
            Grid.SetRowSpan(gradientView, 2);
            headerGrid.Children.Add(gradientView);

            statusTrackingView = new StatusTrackingView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 300
            };
            Grid.SetRow(statusTrackingView, 1);
            statusTrackingView.SetBinding(BindingContextProperty, new Binding("BindingContext", source: this));
            headerGrid.Children.Add(statusTrackingView);

            var statusLabel = new Label
            {
                Margin = new Thickness(0, 5),
                FontSize = 12,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                LineHeight = Device.RuntimePlatform == Device.Android ? 1.5 : -1
            };
            Grid.SetRow(statusLabel, 0);
            statusLabel.SetDynamicResource(Label.TextColorProperty, "Gray-White");
            statusLabel.SetDynamicResource(Label.FontFamilyProperty, "Montserrat-Medium");
            var nameSpan = new Span();
            nameSpan.SetBinding(Span.TextProperty, "MyFile.Name");
            var statusText = new FormattedString();
            statusText.Spans.Add(nameSpan);
            statusText.Spans.Add(new Span { Text = " " });
            statusText.Spans.Add(new Span { Text = "Status" });
            statusLabel.FormattedText = statusText;
            headerGrid.Children.Add(statusLabel);

            viewPdfButton = new SfButton
            {
                Margin = new Thickness(10),
                FontSize = 18,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Start,
                WidthRequest = 40
            };
            var buttonResources = new ResourceDictionary();
            buttonResources.MergedDictionaries.Add(LoadStyles());
            viewPdfButton.Resources = buttonResources;
            Grid.SetRow(viewPdfButton, 0);
            viewPdfButton.SetValue(SfButton.PaddingProperty, new Thickness(0));
            viewPdfButton.SetDynamicResource(SfButton.BackgroundColorProperty, "Gray-White");
            viewPdfButton.Clicked += ViewPdfButtonClicked;
            viewPdfButton.SetValue(SfBorder.CornerRadiusProperty, new Thickness(8));
            viewPdfButton.FontFamily = (string)FindResource("Belvevel");
            viewPdfButton.Text = (string)FindResource("Pdf");
            viewPdfButton.SetDynamicResource(SfButton.TextColorProperty, "PrimaryDarkColor");
            headerGrid.Children.Add(viewPdfButton);

            var headerBorder = new SfBorder
            {
                BorderWidth = 0,
                HeightRequest = 15,
                VerticalOptions = LayoutOptions.End
            };
            Grid.SetRow(headerBorder, 0);
            Grid.SetRowSpan(headerBorder, 2);
            headerBorder.SetValue(RTLHelper.CornerRadiusProperty, new Thickness(42, 42, 0, 0));
            headerBorder.SetDynamicResource(SfBorder.BackgroundColorProperty, "Gray-100");
            headerGrid.Children.Add(headerBorder);

            // Custom fields and radial menu
            var contentGrid = new Grid();
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1000) });

            var listFrame = new CustomShadowFrame
            {
                Margin = new Thickness(16, 0, 16, 32),
                Padding = new Thickness(16),
                CornerRadius = 4,
                HasShadow = true,
                HorizontalOptions = LayoutOptions.Center,
                WidthRequest = Device.Idiom == TargetIdiom.Phone ? -1 : 550
            };
            Grid.SetRow(listFrame, 0);
            listFrame.SetDynamicResource(BackgroundColorProperty, "Gray-White");
            listFrame.SetDynamicResource(Frame.BorderColorProperty, "Gray-White");

            listView = new SfListView
            {
                AutoFitMode = AutoFitMode.Height,
                ItemSpacing = new Thickness(5),
                ItemTemplate = customFieldsDataTemplateSelector,
                FooterTemplate = customFieldsFooterTemplate,
                LayoutManager = new LinearLayout()
            };
            listView.SetBinding(IsEnabledProperty, new Binding("IsReadOnly", converter: visibilityConverter));
            listView.SetBinding(SfListView.ItemsSourceProperty, "CustomFieldItems");
            listFrame.Content = listView;
            contentGrid.Children.Add(listFrame);

            radialMenu = new SfRadialMenu
            {
                IsDragEnabled = true,
                CenterButtonRadius = 30,
                Point = new Point(110, 0),
                EnableCenterButtonAnimation = true,
                CenterButtonFontFamily = (string)FindResource("FontIcons")
            };
            radialMenu.SetBinding(IsVisibleProperty, new Binding("IsReadOnly", converter: visibilityConverter));
            radialMenu.SetBinding(SfRadialMenu.ItemsSourceProperty, "RadialMenuItems");
            radialMenu.SetDynamicResource(SfRadialMenu.CenterButtonBorderColorProperty, "Gray-200");
            radialMenu.SetDynamicResource(SfRadialMenu.CenterButtonBackgroundColorProperty, "PrimaryGradient");
            radialMenu.SetDynamicResource(SfRadialMenu.SelectionColorProperty, "PrimaryColor");

            var approveItem = new SfRadialMenuItem
            {
                FontIconText = (string)FindResource("ApproveMyFile"),
                IconFontFamily = (string)FindResource("Belvevel")
            };
            approveItem.ItemTapped += OnApproveMyFileRadialMenuItemTapped;
            radialMenu.Items.Add(approveItem);
            radialMenu.Items.Add(new SfRadialMenuItem());

            var centerButtonStack = new StackLayout { VerticalOptions = LayoutOptions.Center };
            centerButtonStack.Children.Add(new Image { Style = (Style)FindResource("StackIconStyle") });
            var centerButtonGrid = new Grid();
            centerButtonGrid.Children.Add(centerButtonStack);
            radialMenu.CenterButtonView = centerButtonGrid;

            var centerButtonBackStack = new StackLayout { VerticalOptions = LayoutOptions.Center };
            centerButtonBackStack.Children.Add(new Image { Style = (Style)FindResource("StackIconStyle") });
            var centerButtonBackGrid = new Grid();
            centerButtonBackGrid.Children.Add(centerButtonBackStack);
            radialMenu.CenterButtonBackView = centerButtonBackGrid;

            contentGrid.Children.Add(radialMenu);

            var mainLayout = new StackLayout();
            mainLayout.Children.Add(headerGrid);
            mainLayout.Children.Add(contentGrid);

            Content = new ScrollView { Content = mainLayout };
        }

        private ResourceDictionary LoadStyles()
        {
            var styles = new ResourceDictionary();
            // Each call parses a fresh dictionary from the page's assembly, so the page and the
            // PDF button hold separate copies.
            styles.SetAndLoadSource(new Uri("Styles.xaml", UriKind.RelativeOrAbsolute), "Views/Forms/Styles.xaml", typeof(MyFilePage).GetTypeInfo().Assembly, null);
            return styles;
        }

        /// <summary>
        /// Only valid once Resources is assigned; returns null when neither dictionary has the key.
        /// </summary>
        private object FindResource(string key)
        {
            if (Resources.TryGetValue(key, out var value))
                return value;
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            return null;
        }

        protected override async void OnBindingContextChanged()
        {
            if (BindingContext == null)
            {
                // Because the method is async void, its caller returns first, and the base handler
                // runs 250 ms later.
                await Task.Delay(250);
            }

            base.OnBindingContextChanged();
        }
    }
}
