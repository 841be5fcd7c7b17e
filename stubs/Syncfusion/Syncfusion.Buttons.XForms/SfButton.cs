// Stand-in for Syncfusion.XForms.Buttons.SfButton (package Syncfusion.Buttons.XForms): a border that
// shows Text (or its Content) and, when clicked, raises Clicked and runs Command. It is an
// IButtonController, so the device stand-in can tap it.
using System;
using System.Windows.Input;
using Syncfusion.XForms.Border;
using Syncfusion.XForms.Graphics;
using Xamarin.Forms;

namespace Syncfusion.XForms.Buttons
{
    public class SfButton : SfBorder, IButtonController
    {
        public static readonly BindableProperty TextProperty = Create<string>(nameof(Text), null);
        public static readonly BindableProperty TextColorProperty = Create(nameof(TextColor), Color.Default);
        public static readonly BindableProperty FontFamilyProperty = Create<string>(nameof(FontFamily), null);
        public static readonly BindableProperty FontSizeProperty = Create(nameof(FontSize), 14d);
        public static readonly BindableProperty FontAttributesProperty = Create(nameof(FontAttributes), FontAttributes.None);
        public static readonly BindableProperty HorizontalTextAlignmentProperty = Create(nameof(HorizontalTextAlignment), TextAlignment.Center);
        public static readonly BindableProperty VerticalTextAlignmentProperty = Create(nameof(VerticalTextAlignment), TextAlignment.Center);
        public static readonly BindableProperty BackgroundGradientProperty = Create<SfGradientBrush>(nameof(BackgroundGradient), null);
        public static readonly BindableProperty CommandProperty = Create<ICommand>(nameof(Command), null);
        public static readonly BindableProperty CommandParameterProperty = Create<object>(nameof(CommandParameter), null);

        static BindableProperty Create<T>(string name, T defaultValue) =>
            BindableProperty.Create(name, typeof(T), typeof(SfButton), defaultValue);

        /// <summary>
        /// Text, its font, colour and alignment values and BackgroundGradient are only stored here.
        /// This stub puts nothing on screen for Text, whereas the library's button draws its Text.
        /// </summary>
        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public Color TextColor { get => (Color)GetValue(TextColorProperty); set => SetValue(TextColorProperty, value); }
        public string FontFamily { get => (string)GetValue(FontFamilyProperty); set => SetValue(FontFamilyProperty, value); }
        public double FontSize { get => (double)GetValue(FontSizeProperty); set => SetValue(FontSizeProperty, value); }
        public FontAttributes FontAttributes { get => (FontAttributes)GetValue(FontAttributesProperty); set => SetValue(FontAttributesProperty, value); }
        public TextAlignment HorizontalTextAlignment { get => (TextAlignment)GetValue(HorizontalTextAlignmentProperty); set => SetValue(HorizontalTextAlignmentProperty, value); }
        public TextAlignment VerticalTextAlignment { get => (TextAlignment)GetValue(VerticalTextAlignmentProperty); set => SetValue(VerticalTextAlignmentProperty, value); }
        public SfGradientBrush BackgroundGradient { get => (SfGradientBrush)GetValue(BackgroundGradientProperty); set => SetValue(BackgroundGradientProperty, value); }
        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
        public object CommandParameter { get => GetValue(CommandParameterProperty); set => SetValue(CommandParameterProperty, value); }

        public event EventHandler Clicked;

        public void SendClicked()
        {
            if (!IsEnabled)
                return;
            Clicked?.Invoke(this, EventArgs.Empty);
            if (Command?.CanExecute(CommandParameter) == true)
                Command.Execute(CommandParameter);
        }

        public void SendPressed() { }

        public void SendReleased() { }
    }
}
