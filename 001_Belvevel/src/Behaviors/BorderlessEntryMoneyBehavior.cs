using System.Text.RegularExpressions;
using Belvevel.Controls;
using Xamarin.Forms;

namespace Belvevel.Behaviors
{
    /// <summary>
    /// Keeps an amount entry to digits, group commas, one decimal point and an optional minus;
    /// an edit that breaks this is undone.
    /// </summary>
    public class BorderlessEntryMoneyBehavior : Behavior<BorderlessEntry>
    {
        private static readonly Regex Money = new Regex(@"^-?[0-9,]*\.?[0-9]*$");

        protected override void OnAttachedTo(BorderlessEntry bindable)
        {
            base.OnAttachedTo(bindable);
            bindable.TextChanged += OnEntryTextChanged;
        }

        protected override void OnDetachingFrom(BorderlessEntry bindable)
        {
            base.OnDetachingFrom(bindable);
            bindable.TextChanged -= OnEntryTextChanged;
        }

        private void OnEntryTextChanged(object sender, TextChangedEventArgs args)
        {
            if (!string.IsNullOrEmpty(args.NewTextValue) && !Money.IsMatch(args.NewTextValue))
            {
                ((Entry)sender).Text = args.OldTextValue;
            }
        }
    }
}
