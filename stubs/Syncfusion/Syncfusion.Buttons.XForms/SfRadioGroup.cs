// Stand-in for Syncfusion.XForms.Buttons.SfRadioGroup, SfRadioButton and CheckedChangedEventArgs
// (package Syncfusion.Buttons.XForms): the group keeps one of its radio buttons checked and raises
// CheckedChanged for the button that becomes checked. A tap (IButtonController) checks a button.
using System;
using Xamarin.Forms;

namespace Syncfusion.XForms.Buttons
{
    public class SfRadioGroup : StackLayout
    {
        public event EventHandler<CheckedChangedEventArgs> CheckedChanged;

        internal void OnChecked(SfRadioButton checkedButton)
        {
            foreach (var child in Children)
                if (child is SfRadioButton other && other != checkedButton)
                    other.IsChecked = false;
            CheckedChanged?.Invoke(this, new CheckedChangedEventArgs { CurrentItem = checkedButton });
        }
    }

    public class SfRadioButton : SfButton
    {
        public static readonly BindableProperty IsCheckedProperty =
            BindableProperty.Create(nameof(IsChecked), typeof(bool), typeof(SfRadioButton), false,
                propertyChanged: (b, o, n) => { if ((bool)n) ((b as Element).Parent as SfRadioGroup)?.OnChecked((SfRadioButton)b); });

        public bool IsChecked { get => (bool)GetValue(IsCheckedProperty); set => SetValue(IsCheckedProperty, value); }

        public SfRadioButton()
        {
            Clicked += (s, e) => IsChecked = true;
        }
    }

    public class CheckedChangedEventArgs : EventArgs
    {
        public SfRadioButton CurrentItem { get; internal set; }
    }
}
