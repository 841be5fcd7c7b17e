using System.Windows.Input;
using Xamarin.Forms;

namespace Belvevel.Behaviors.Profile
{
    /// <summary>
    /// YearSelectedSelectionChangedBehavior's bindable Command and CommandParameter.
    /// </summary>
    public partial class YearSelectedSelectionChangedBehavior
    {
        /// Command run on tap.
        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(YearSelectedSelectionChangedBehavior));

        /// Parameter copied onto the tap recognizer when the behavior is attached.
        public static readonly BindableProperty CommandParameterProperty =
            BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(YearSelectedSelectionChangedBehavior));

        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }

        public object CommandParameter { get => GetValue(CommandParameterProperty); set => SetValue(CommandParameterProperty, value); }
    }
}
