using System;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Belvevel.Interfaces;
using Belvevel.DataServices;

namespace Belvevel.ViewModels
{
    [Serializable]
    [Preserve(AllMembers = true)]
    public class BaseViewModel : BindableObject
    {
		#region Fields

        string _title = string.Empty;

        private bool _isBusy;

        /// <summary>
        /// The service is looked up through BelvevelDataService.Instance on every read rather than
        /// kept at construction, so every view model reaches whatever service the singleton holds
        /// at that moment.
        /// </summary>
        private IBelvevelRestService _belvevelRestService
        {
            get { return BelvevelDataService.Instance.RestService; }
        }

        #endregion

        #region Constructors

        public BaseViewModel()
        {
        }

        #endregion

        #region IsBusy

        public string Title
        {
            get { return _title; }
            // The change notification is raised on every assignment, even when the new title
            // equals the old one.
            set { _title = value; OnPropertyChanged("Title"); }
        }

        public bool IsBusy
        {
            get { return _isBusy; }
            set { _isBusy = value; OnPropertyChanged("IsBusy"); }
        }

        #endregion

        public IBelvevelRestService BelvevelRestService
        {
            get { return _belvevelRestService; }
        }

        public bool IsUWP
        {
            // This matches the platform name string exactly as Device.RuntimePlatform reports it.
            get { return Device.RuntimePlatform == "UWP"; }
        }

    }
}
