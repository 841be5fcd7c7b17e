/*
 * Edits the contact held by a parent ChatProfileViewModel, reading it through the parent's Client
 * and exposing its date of birth as the bindable Dob. SaveCommand asks the parent to save the
 * client, then closes the page and shows a toast.
 */
using System;
using System.Threading.Tasks;
using Belvevel.Models;
using Belvevel.ViewModels.Profile;
using Xamarin.Forms;

namespace Belvevel.ViewModels.Forms
{
    public class AddContactViewModel : BaseViewModel
    {
        private ChatProfileViewModel _parentViewModel;
        private DateTime _toDateTime = DateTime.Now;

        public AddContactViewModel(object model)
        {
            SaveCommand = new Command(async obj => { await SaveButtonClicked(obj); });
            // Any other model type leaves the parent null, so Contact is null and Dob would throw
            // on access.
            _parentViewModel = model as ChatProfileViewModel;
        }

        public Command SaveCommand { get; set; }

        public IContact Contact => _parentViewModel?.Client;

        public DateTime Dob
        {
            get => Contact.DateOfBirth;
            set
            {
                Contact.DateOfBirth = value;
                OnPropertyChanged(nameof(Dob));
            }
        }

        private async Task SaveButtonClicked(object obj)
        {
            try
            {
                App.ShowLoading("");
                // Only a true result pops the page and shows the toast; false just hides the
                // loading indicator.
                if (await _parentViewModel.SaveClient())
                {
                    await Application.Current.MainPage.Navigation.PopAsync();
                    App.Toast(Properties.Resources.UpdatedSuccess, 3000);
                }
            }
            catch (Exception)
            {
                await App.DisplayAlert(Properties.Resources.SignaturePad,
                    Properties.Resources.SignatureEmpty, Properties.Resources.OK);
            }
            finally
            {
                App.HideLoading();
            }
        }
    }
}
