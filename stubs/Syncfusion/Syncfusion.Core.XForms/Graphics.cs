// Stand-in for Syncfusion.XForms.Graphics (package Syncfusion.Core.XForms): the gradient brush, its
// stops and the gradient view that the styles and pages set. Nothing is drawn.
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace Syncfusion.XForms.Graphics
{
    public class SfGradientStop : BindableObject
    {
        public static readonly BindableProperty ColorProperty =
            BindableProperty.Create(nameof(Color), typeof(Color), typeof(SfGradientStop), Color.Default);
        public static readonly BindableProperty OffsetProperty =
            BindableProperty.Create(nameof(Offset), typeof(double), typeof(SfGradientStop), 0d);

        public Color Color { get => (Color)GetValue(ColorProperty); set => SetValue(ColorProperty, value); }
        public double Offset { get => (double)GetValue(OffsetProperty); set => SetValue(OffsetProperty, value); }
    }

    public abstract class SfGradientBrush : BindableObject
    {
        public ObservableCollection<SfGradientStop> GradientStops { get; } = new ObservableCollection<SfGradientStop>();
    }

    public class SfLinearGradientBrush : SfGradientBrush
    {
        public Point StartPoint { get; set; }
        public Point EndPoint { get; set; } = new Point(1, 0);
    }

    /// <summary>
    /// This stub paints nothing, unlike Syncfusion's gradient view, which fills itself with
    /// BackgroundBrush.
    /// </summary>
    public class SfGradientView : View
    {
        public static readonly BindableProperty BackgroundBrushProperty =
            BindableProperty.Create(nameof(BackgroundBrush), typeof(SfGradientBrush), typeof(SfGradientView));

        public SfGradientBrush BackgroundBrush { get => (SfGradientBrush)GetValue(BackgroundBrushProperty); set => SetValue(BackgroundBrushProperty, value); }
    }
}
