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
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyFilePage : ContentPage
    {
        /// <summary>
        /// Refers to this same page. The click handler and viewModel() reach the binding context
        /// and named layouts through it.
        /// </summary>
        private MyFilePage myFilePage;
        private StatusTrackingView statusTrackingView;
        private SfButton viewPdfButton;
        private SfListView listView;
        private SfRadialMenu radialMenu;

        public MyFilePage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds the whole page in code. The five entry templates are handed to
        /// CustomFieldsDataTemplateSelector, which picks one per custom-field item. The footer
        /// template is registered alongside them.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ResourceDictionary();
            resources.MergedDictionaries.Add(LoadStyles());

            var textEntryTemplate = new DataTemplate(LoadTextEntryTemplate);
            resources.Add("textEntryTemplate", textEntryTemplate);
            var dateEntryTemplate = new DataTemplate(LoadDateEntryTemplate);
            resources.Add("dateEntryTemplate", dateEntryTemplate);
            var decimalEntryTemplate = new DataTemplate(LoadDecimalEntryTemplate);
            resources.Add("decimalEntryTemplate", decimalEntryTemplate);
            var checkBoxEntryTemplate = new DataTemplate(LoadCheckBoxEntryTemplate);
            resources.Add("checkBoxEntryTemplate", checkBoxEntryTemplate);
            var ddlEntryTemplate = new DataTemplate(LoadDdlEntryTemplate);
            resources.Add("ddlEntryTemplate", ddlEntryTemplate);
            var customFieldsFooterTemplate = new DataTemplate(LoadCustomFieldsFooterTemplate);
            resources.Add("customFieldsFooterTemplate", customFieldsFooterTemplate);

            var customFieldsDataTemplateSelector = new CustomFieldsDataTemplateSelector
            {
                TextEntryTemplate = textEntryTemplate,
                DateTimeEntryTemplate = dateEntryTemplate,
                DecimalEntryTemplate = decimalEntryTemplate,
                CheckboxEntryTemplate = checkBoxEntryTemplate,
                DropDownEntryTemplate = ddlEntryTemplate
            };
            resources.Add("customFieldsDataTemplateSelector", customFieldsDataTemplateSelector);

            var visibilityConverter = new VisibilityConverter();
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

        /// <summary>
        /// Each call builds a new dictionary from the embedded Styles.xaml in this page's assembly.
        /// The page and the PDF button therefore get separate copies, not a shared instance.
        /// </summary>
        private ResourceDictionary LoadStyles()
        {
            var styles = new ResourceDictionary();
            styles.SetAndLoadSource(new Uri("Styles.xaml", UriKind.RelativeOrAbsolute), "Views/Forms/Styles.xaml", typeof(MyFilePage).GetTypeInfo().Assembly, null);
            return styles;
        }

        /// <summary>
        /// Looks in the page's own dictionary first, then the application's, and returns null when
        /// neither has the key. Callers that unbox the result, such as (Color), throw on null.
        /// Casts to string or Style just pass the null on.
        /// </summary>
        private object FindResource(string key)
        {
            if (Resources.TryGetValue(key, out var value))
                return value;
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            return null;
        }

        /// <summary>
        /// A null context holds back the base call by 250 ms. Because the method is async void, the
        /// caller never waits for that delay.
        /// </summary>
        protected override async void OnBindingContextChanged()
        {
            if (BindingContext == null)
            {
                await Task.Delay(250);
            }

            base.OnBindingContextChanged();
        }

        /// <summary>
        /// Sets the four question texts from the file's step, in Arabic when the layout is
        /// right-to-left and in English otherwise. A null, empty or whitespace step returns early
        /// and leaves the previous texts in place. An unlisted step falls to the default case,
        /// which clears both titles and keeps only the general instruction. Steps are matched as
        /// strings, so "01" is not "1".
        /// </summary>
        public void Handle_Pattern_Changed(object sender, EventArgs e)
        {
            try
            {
                // The cast throws if the binding context is not a CustomFieldViewModel. A null
                // context gives a NullReferenceException on the next line. Both land in the catch
                // below.
                var viewmodel = (CustomFieldViewModel)this.BindingContext;
                var myfile = viewmodel.MyFile;
                if (RTLHelper.IsRTL)
                {
                    if (string.IsNullOrWhiteSpace(myfile.MyFileSteps))
                        return;
                    switch (myfile.MyFileSteps)
                    {
                        case "1":
                            viewmodel.QuestionBoxOneText = "ما هو طلبك؟";
                            viewmodel.QuestionBoxTwoText = "ما هو نوع عقدك؟";
                            viewmodel.OtherQuestionBoxOne = "انقر على نص كل سؤال لتقديم الإجابة. يمكنك تغيير إجابة واحدة أو أكثر.";
                            viewmodel.OtherQuestionBoxTwo = "انقر على نص كل سؤال لتقديم الإجابة. يمكنك تغيير إجابة واحدة أو أكثر.";
                            break;
                        case "2":
                            viewmodel.QuestionBoxOneText = "أدخل تاريخ بدء";
                            viewmodel.QuestionBoxTwoText = "أدخل تاريخ انتهاء";
                            viewmodel.OtherQuestionBoxOne = "أدخل تاريخ بدء عقدك";
                            viewmodel.OtherQuestionBoxTwo = "أدخل تاريخ انتهاء عقدك";
                            break;
                        case "3":
                            viewmodel.QuestionBoxOneText = "أدخل رقم الخدمة؟";
                            viewmodel.QuestionBoxTwoText = "أدخل اسم عميل BelveVel الخاص بك";
                            viewmodel.OtherQuestionBoxOne = "أدخل رقم الخدمة الخاصة بك";
                            viewmodel.OtherQuestionBoxTwo = "أدخل اسم BelveVel A سحب الدرجات";
                            break;
                        case "10":
                            viewmodel.QuestionBoxOneText = "إلغاء";
                            viewmodel.QuestionBoxTwoText = "ملف الإلغاء";
                            viewmodel.OtherQuestionBoxOne = "";
                            viewmodel.OtherQuestionBoxTwo = "";
                            break;
                        case "9":
                            viewmodel.QuestionBoxOneText = "حدد مكانًا لتعيين";
                            viewmodel.QuestionBoxTwoText = "أدخل رقم الخدمة؟";
                            viewmodel.OtherQuestionBoxOne = "حدد الأماكن التي تريد تعيين شخص الخدمة (ممثل الخدمة) إليها.";
                            viewmodel.OtherQuestionBoxTwo = "الرجاء إدخال رقم الخدمة الخاصة بك";
                            break;
                        case "8":
                            viewmodel.QuestionBoxOneText = "تفاصيل";
                            viewmodel.QuestionBoxTwoText = "اختيار";
                            viewmodel.OtherQuestionBoxOne = "";
                            viewmodel.OtherQuestionBoxTwo = "";
                            break;
                        default:
                            viewmodel.QuestionBoxOneText = "";
                            viewmodel.QuestionBoxTwoText = "";
                            viewmodel.OtherQuestionBoxOne = "انقر على نص كل سؤال لتقديم الإجابة. يمكنك تغيير إجابة واحدة أو أكثر.";
                            viewmodel.OtherQuestionBoxTwo = "";
                            break;
                    }                    
                }
                else
                {
                    if (string.IsNullOrWhiteSpace(myfile.MyFileSteps))
                        return;
                    switch (myfile.MyFileSteps)
                    {
                        case "1":
                            viewmodel.QuestionBoxOneText = "What is your request?";
                            viewmodel.QuestionBoxTwoText = "What is your contract type?";
                            viewmodel.OtherQuestionBoxOne = "Click on the text of each question to provide an answer. You may change one or more answers.";
                            viewmodel.OtherQuestionBoxTwo = "Click on the text of each question to provide an answer. You may change one or more answers.";
                            break;
                        case "2":
                            viewmodel.QuestionBoxOneText = " Enter start date";
                            viewmodel.QuestionBoxTwoText = " Enter end date";
                            viewmodel.OtherQuestionBoxOne = "Enter the start date of your contract";
                            viewmodel.OtherQuestionBoxTwo = "Enter the end date of your contract";
                            break;
                        case "3":
                            viewmodel.QuestionBoxOneText = "Enter service number? ";
                            viewmodel.QuestionBoxTwoText = "Enter your belveVel username";
                            viewmodel.OtherQuestionBoxOne = "Enter your Service number";
                            viewmodel.OtherQuestionBoxTwo = "Enter your belveVel username";
                            break;
                        case "10":
                            viewmodel.QuestionBoxOneText = "Cancel  ";
                            viewmodel.QuestionBoxTwoText = "Cancel file";
                            viewmodel.OtherQuestionBoxOne = "";
                            viewmodel.OtherQuestionBoxTwo = "";
                            break;
                        case "9":
                            viewmodel.QuestionBoxOneText = "Select place to assign ";
                            viewmodel.QuestionBoxTwoText = "Enter service number ";
                            viewmodel.OtherQuestionBoxOne = "Select the places you would like to assign the service person (service representative) to.";
                            viewmodel.OtherQuestionBoxTwo = "Please enter your service number";
                            break;
                        case "8":
                            viewmodel.QuestionBoxOneText = "Detail";
                            viewmodel.QuestionBoxTwoText = "Select";
                            viewmodel.OtherQuestionBoxOne = "";
                            viewmodel.OtherQuestionBoxTwo = "";
                            break;
                        case "11":
                            viewmodel.QuestionBoxOneText = "Detail";
                            viewmodel.QuestionBoxTwoText = "Select";
                            viewmodel.OtherQuestionBoxOne = "";
                            viewmodel.OtherQuestionBoxTwo = "";
                            break;
                        default:
                            viewmodel.QuestionBoxOneText = "";
                            viewmodel.QuestionBoxTwoText = "";
                            viewmodel.OtherQuestionBoxOne = "Click on the text of each question to provide an answer. You may change one or more answers.";
                            viewmodel.OtherQuestionBoxTwo = "";
                            break;
                    }                    
                }
            }
            catch(Exception ex)
            {

            }
        }

        public async void Handle_PdfLoaded(object sender, EventArgs e)
        {
            try
            {
                return;
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }

        /// <summary>
        /// A signed-out user is sent back to the login page: the modal is popped first, then the
        /// navigate message is sent. User.IsLoggedIn is checked before anything is shown, and
        /// App.IsUserLoggedIn is checked again before the PDF source is bound.
        /// </summary>
        public async void ViewPdfButtonClicked(object sender, EventArgs e)
        {
            try
            {
                if (!User.IsLoggedIn)
                {
                    await Navigation.PopModalAsync();
                    MessagingCenter.Send(new NavigateMessage(PageName.Login, null), string.Empty);
                    return;
                }

                // The as-cast yields null for any other context type. Line 407 then throws, and
                // the catch logs it.
                var viewModel = myFilePage.BindingContext as CustomFieldViewModel;
                myFilePage.FindByName<RelativeLayout>("loadPdfLayout").IsVisible = true;
                myFilePage.FindByName<RelativeLayout>("blackDividerPdfLayout").IsVisible = true;
                if (App.IsUserLoggedIn)
                {
                    // The PDF layout binds to the file itself, so DocumentStream below resolves
                    // against MyFile, not the view model.
                    myFilePage.FindByName<RelativeLayout>("pdfMainLayout").BindingContext = viewModel.MyFile;
                    myFilePage.FindByName<SfPdfViewer>("myFileDocumentViewer").SetBinding(SfPdfViewer.DocumentSourceProperty, new Binding("DocumentStream"));
                }
                else
                {
                    await Navigation.PopModalAsync();
                    MessagingCenter.Send(new NavigateMessage(PageName.Login, null), string.Empty);
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            App.CurrentPage = PageName.MyFile;
            // The PDF button only exists in effect at step "1". On any other step it shrinks to
            // 0×0 and becomes input-transparent, so it can't be tapped. The check is skipped when
            // MyFile is null, and then the button keeps its earlier size.
            if (((CustomFieldViewModel)BindingContext).MyFile != null)
            {
                viewPdfButton.HeightRequest = ((CustomFieldViewModel)this.BindingContext).MyFile.MyFileSteps == "1" ? 40 : 0;
                viewPdfButton.WidthRequest = ((CustomFieldViewModel)this.BindingContext).MyFile.MyFileSteps == "1" ? 40 : 0;
                viewPdfButton.InputTransparent = ((CustomFieldViewModel)this.BindingContext).MyFile.MyFileSteps == "1" ? false : true;

            }

            // Runs on every appearance, after the button sizing. Unlike the block above, it does
            // not guard against a null MyFile.
            viewModel();
        }

        private void viewModel()
        {
            var viewModel = myFilePage.BindingContext as CustomFieldViewModel;
            if(viewModel.MyFile.IsReadOnly)
            {
                // Read-only files get a list width of 700 on tablets and desktops. On phones the
                // width is 0.
                listView.WidthRequest = (double)new OnIdiom<double> { Default = 700, Phone = 0 };
            }
        }

        /// <summary>
        /// IsActivateClicked is set on every tap. The toast and the IsActivateMyFile toggle only
        /// happen at step "3".
        /// </summary>
        public void OnActivateMyFileRadialMenuItemTapped(object sender, Syncfusion.SfRadialMenu.XForms.ItemTappedEventArgs e)
        {
            try
            {
                var viewModel = (CustomFieldViewModel)BindingContext;
                viewModel.IsActivateClicked = true;
                if (viewModel.myFileStep == "3")
                {
                    // Shows a 3-second toast with white text on the 77,77,77 gray, the same style
                    // the approve handler uses.
                    var toast = new ToastConfig("Activate Request");
                    toast.SetDuration(3000);
                    toast.SetBackgroundColor(System.Drawing.Color.FromArgb(77, 77, 77));
                    toast.SetMessageTextColor(System.Drawing.Color.White);
                    UserDialogs.Instance.Toast(toast);

                    if (viewModel.IsActivateMyFile == false)
                    {
                        viewModel.IsActivateMyFile = true;
                        // The caption is derived from the flag, so a change has to be raised by
                        // hand each time the flag flips; otherwise the label won't update.
                        viewModel.OnPropertyChanged("ActivateMyFileCaption");
                    }
                    else
                    {
                        viewModel.IsActivateMyFile = false;
                        viewModel.OnPropertyChanged("ActivateMyFileCaption");
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }

        /// <summary>
        /// IsApproveClicked is set on every tap. The toast and the IsApproveMyFile toggle only
        /// happen at step "15".
        /// </summary>
        public void OnApproveMyFileRadialMenuItemTapped(object sender, Syncfusion.SfRadialMenu.XForms.ItemTappedEventArgs e)
        {
            try
            {
                var viewModel = (CustomFieldViewModel)BindingContext;
                viewModel.IsApproveClicked = true;
                if (viewModel.myFileStep == "15")
                {
                    var toast = new ToastConfig("Approve");
                    toast.SetDuration(3000);
                    toast.SetBackgroundColor(System.Drawing.Color.FromArgb(77, 77, 77));
                    toast.SetMessageTextColor(System.Drawing.Color.White);
                    UserDialogs.Instance.Toast(toast);

                    if (viewModel.IsApproveMyFile == false)
                    {
                        viewModel.IsApproveMyFile = true;
                        // Raised by hand so the caption bound to ApproveMyFileCaption re-reads the
                        // new flag.
                        viewModel.OnPropertyChanged("ApproveMyFileCaption");
                    }
                    else
                    {
                        viewModel.IsApproveMyFile = false;
                        viewModel.OnPropertyChanged("ApproveMyFileCaption");
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }
    }
}
