/*
 * Holds the bindable lists of custom fields and radial-menu items, and wires the save and PDF
 * commands to virtual hooks that here do nothing and are always enabled.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Belvevel.Models;
using Syncfusion.SfRadialMenu.XForms;
using Xamarin.Forms;

namespace Belvevel.ViewModels.Forms
{
    /// <summary>
    /// Base of the pages that list custom fields: the fields, the radial menu's items, and the save
    /// and PDF commands, whose work and availability a subclass gives by overriding.
    /// </summary>
    public class CustomFieldListViewModel : BaseViewModel
    {
        private ObservableCollection<CustomField> _customFieldItems;
        private ObservableCollection<SfRadialMenuItem> _radialMenuItems;

        public CustomFieldListViewModel(object model)
        {
            // Each command calls virtual methods for its work and its availability, so a
            // subclass's overrides apply even though the commands are built in this base
            // constructor.
            SaveCommand = new Command(async obj => await OnSaveButtonClicked(obj), CanExecuteSaveCommand);
            ViewPdfCommand = new Command(async obj => await OnViewPdfButtonClicked(obj), CanExecuteViewPdfCommand);
        }

        public Command SaveCommand { get; }

        public Command ViewPdfCommand { get; }

        public ObservableCollection<CustomField> CustomFieldItems
        {
            get => _customFieldItems;
            // Replacing the collection raises a change for the whole property; additions and
            // removals inside it notify on their own through ObservableCollection.
            set
            {
                _customFieldItems = value;
                OnPropertyChanged(nameof(CustomFieldItems));
            }
        }

        public ObservableCollection<SfRadialMenuItem> RadialMenuItems
        {
            get => _radialMenuItems;
            set
            {
                _radialMenuItems = value;
                OnPropertyChanged(nameof(RadialMenuItems));
            }
        }

        /// <summary>
        /// False unless a subclass overrides it.
        /// </summary>
        public virtual bool IsReadOnly => false;

        /// <summary>
        /// Empty hook that subclasses override to rebuild the radial menu.
        /// </summary>
        public virtual void ReloadRadialMenuItems()
        {
        }

        protected virtual bool CanExecuteSaveCommand(object arg) => true;

        protected virtual bool CanExecuteViewPdfCommand(object arg) => true;

        protected virtual Task OnSaveButtonClicked(object obj) => Task.CompletedTask;

        protected virtual Task OnViewPdfButtonClicked(object obj) => Task.CompletedTask;
    }
}
