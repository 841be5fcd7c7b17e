// Stand-in for Syncfusion.XForms.ProgressBar.SfStepProgressBar, StepView, StepStyle and StepStatus
// (package Syncfusion.SfProgressBar.XForms): a StackLayout (so BindableLayout fills it) whose
// StepViews show their PrimaryFormattedText in a Label. Markers and lines are not drawn.
using Xamarin.Forms;

namespace Syncfusion.XForms.ProgressBar
{
    public class SfStepProgressBar : StackLayout
    {
        public TitleAlignment TitleAlignment { get; set; }
        public double TitleSpace { get; set; }
        public StepStyle NotStartedStepStyle { get; set; }
        public StepStyle InProgressStepStyle { get; set; }
        public StepStyle CompletedStepStyle { get; set; }
    }

    public class StepView : ContentView
    {
        public static readonly BindableProperty StatusProperty =
            BindableProperty.Create(nameof(Status), typeof(StepStatus), typeof(StepView), StepStatus.NotStarted);

        readonly Label label = new Label();

        public StepView() => Content = label;

        /// <summary>
        /// Status and ProgressValue are only stored, so the label looks the same for every step,
        /// while the library draws each step according to its status.
        /// </summary>
        public StepStatus Status { get => (StepStatus)GetValue(StatusProperty); set => SetValue(StatusProperty, value); }
        public double ProgressValue { get; set; }
        public FormattedString PrimaryFormattedText { get => label.FormattedText; set => label.FormattedText = value; }
    }

    public class StepStyle
    {
        public double MarkerContentSize { get; set; }
        public MarkerShapeType MarkerShapeType { get; set; }
        public MarkerContentType MarkerContentType { get; set; }
        public Color MarkerFillColor { get; set; }
        public Color MarkerStrokeColor { get; set; }
        public Color MarkerContentFillColor { get; set; }
        public Color ProgressLineColor { get; set; }
    }

    public enum StepStatus { NotStarted, InProgress, Completed }

    public enum TitleAlignment { Start }

    public enum MarkerShapeType { Circle }

    public enum MarkerContentType { Text }
}
