using System.Windows.Input;
using Xamarin.Forms;

namespace Belvevel.Behaviors.Profile
{
    /// <summary>
    /// EnableNextButtonCommandBehavior's bindable Command and CommandParameter.
    /// </summary>
    public partial class EnableNextButtonCommandBehavior
    {
        /// Command run on tap.
        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(EnableNextButtonCommandBehavior));

        /// Parameter copied onto the tap recognizer when the behavior is attached.
        public static readonly BindableProperty CommandParameterProperty =
            BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(EnableNextButtonCommandBehavior));

        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }

        public object CommandParameter { get => GetValue(CommandParameterProperty); set => SetValue(CommandParameterProperty, value); }
    }
}
