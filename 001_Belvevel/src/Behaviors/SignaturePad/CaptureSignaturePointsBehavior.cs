using System;
using System.Linq;
using Belvevel.Controls;
using Xamarin.Forms;

namespace Belvevel.Behaviors.SignaturePad
{
    /// <summary>
    /// Keeps Points and the pad's drawing in step: a finished stroke or a clear writes the pad's
    /// points to Points (null when blank), and Points set from the binding are drawn on the pad.
    /// A behavior does not inherit a binding context, so it takes the pad's.
    /// </summary>
    public class CaptureSignaturePointsBehavior : Behavior<ESignaturePadView>
    {
        public static readonly BindableProperty PointsProperty = BindableProperty.Create(nameof(Points), typeof(Point[]), typeof(CaptureSignaturePointsBehavior), null, BindingMode.TwoWay, propertyChanged: OnPointsChanged);

        private ESignaturePadView _pad;
        private bool _capturing;

        public Point[] Points
        {
            get => (Point[])GetValue(PointsProperty);
            set => SetValue(PointsProperty, value);
        }

        protected override void OnAttachedTo(ESignaturePadView bindable)
        {
            base.OnAttachedTo(bindable);
            _pad = bindable;
            BindingContext = bindable.BindingContext;
            bindable.BindingContextChanged += OnPadBindingContextChanged;
            bindable.StrokeCompleted += OnPadChanged;
            bindable.Cleared += OnPadChanged;
        }

        protected override void OnDetachingFrom(ESignaturePadView bindable)
        {
            bindable.BindingContextChanged -= OnPadBindingContextChanged;
            bindable.StrokeCompleted -= OnPadChanged;
            bindable.Cleared -= OnPadChanged;
            _pad = null;
            base.OnDetachingFrom(bindable);
        }

        private void OnPadBindingContextChanged(object sender, EventArgs e) => BindingContext = _pad.BindingContext;

        private void OnPadChanged(object sender, EventArgs e)
        {
            _capturing = true;
            Points = _pad.IsBlank ? null : _pad.Points.ToArray();
            _capturing = false;
        }

        private static void OnPointsChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var behavior = (CaptureSignaturePointsBehavior)bindable;
            if (!behavior._capturing && behavior._pad != null)
                behavior._pad.Points = (Point[])newValue;
        }
    }
}
