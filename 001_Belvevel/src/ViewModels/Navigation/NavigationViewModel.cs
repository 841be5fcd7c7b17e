using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Belvevel.ViewModels.Navigation
{
    /// <summary>
    /// Class NavigationViewModel.
    /// </summary>
    [DataContract]
    [Preserve(AllMembers = true)]
    public class NavigationViewModel
    {
        #region Constructors

        /// <summary>
        /// NavigationList stays null here. It is filled by its setter or from serialized data under
        /// the key navigationList, which stays fixed if the property is renamed.
        /// </summary>
        public NavigationViewModel()
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the navigation list.
        /// </summary>
        /// <value>The navigation list.</value>
        [DataMember(Name = "navigationList")]
        public ObservableCollection<NavigationModel> NavigationList { get; set; }

        #region PublicProperty

        Command<object> itemTappedCommand;
        /// <summary>
        /// Gets or sets the item tapped command.
        /// </summary>
        /// <value>The item tapped command.</value>
        public Command<object> ItemTappedCommand
        {
            // The command is created on first read and then reused, so every binding receives the
            // same instance.
            get { return itemTappedCommand ?? (itemTappedCommand = new Command<object>(NavigateToNextPage)); }
        }
        #endregion
        #endregion

        #region Methods
        private void NavigateToNextPage(object selectedItem)
        {
        }
        #endregion

    }
}
