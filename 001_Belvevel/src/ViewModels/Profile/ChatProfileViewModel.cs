/*
 * Backs the profile screen for the client taken from the login manager at construction. Every
 * command works on that one client. It lists the client's files through the REST service, opens a
 * chosen file in a TemplateHostPage and opens the contact and signature pages with this view model
 * as their model. Because those pages get this instance, they share the same Client object that
 * SaveClient later creates or updates. Option taps first flash the tapped Grid before navigating.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Syncfusion.SfRadialMenu.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Belvevel.Models;
using Belvevel.Properties;
using Belvevel.AppLayout.Models;
using Belvevel.AppLayout.Views;

namespace Belvevel.ViewModels.Profile
{
    [Preserve(AllMembers = true)]
    public class ChatProfileViewModel : BaseViewModel
    {
        Client _client = null;

        public ChatProfileViewModel()
        {
            // Created once and refilled in place by ReloadMyFiles, so bound views keep the same
            // collection instance.
            _myFiles = new ObservableCollection<MyFileBase>();

            EditCommand = new Command(EditButtonClicked);
            AvailableCommand = new Command(AvailableStatusClicked);
            ContactCommand = new Command(ContactInfoOptionClicked);
            SignatureCommand = new Command(SignatureOptionClicked);
            SaveCommand = new Command(async (obj) => await SaveButtonClicked(obj));

            LoadMyFilesCommand = new Command(async (obj) => await ReloadMyFiles(obj));

            FileSelectedCommand = new Command(async (obj) => await FileSelected(obj));
            // The client is read once here. A later change of logged-in client is not seen, and no
            // PropertyChanged is raised for this assignment.
            _client = App.LoginManager.CurrentClient;
        }

        ObservableCollection<MyFileBase> _myFiles;

        public ObservableCollection<MyFileBase> MyFiles
        {
            get { return _myFiles; }
            set
            {
                // Reference comparison: assigning the same collection instance raises nothing.
                if (_myFiles == value)
                    return;
                _myFiles = value;
                OnPropertyChanged("MyFiles");
            }
        }

        bool _isMyFilesVisible;

        public bool MyFilesViewVisible
        {
            get { return _isMyFilesVisible; }
            set
            {
                _isMyFilesVisible = value;
                OnPropertyChanged("MyFilesViewVisible");
            }
        }


        public Client Client
        {
            get { return _client; }
            protected set
            {
                _client = value;
                OnPropertyChanged("Client");
            }
        }

        public Command LoadMyFilesCommand { get; set; }

        public Command FileSelectedCommand { get; set; }

        public Command EditCommand { get; set; }

        public Command AvailableCommand { get; set; }

        public Command ContactCommand { get; set; }

        public Command RetainerCommand { get; set; }

        public Command SignatureCommand { get; set; }
        public Command SaveCommand { get; set; }

        async Task FileSelected(object obj = null)
        {
            // The loading indicator goes up before the fetch. The finally block takes it down on
            // every path, including the early return for a null file and any exception.
            App.ShowLoading();
            try
            {
                // The command parameter is expected to be a MyFileBase; only its Id is used, to
                // fetch the full MyFile.
                MyFileBase myFileBase = obj as MyFileBase;

                MyFile file = await BelvevelRestService.GetMyFile(myFileBase.Id);
                if (file == null)
                {
                    await App.DisplayAlert(Resources.Error, Resources.SomethingWentWrong, Resources.OK);
                    return;
                }
                // The data dictionary is built from the current client and passed with the client
                // and file as the page model.
                IDictionary<string, object> dictionary = ClientDataDictionary.CreateDataDictionary(_client);
                await Application.Current.MainPage.Navigation.PushAsync(new TemplateHostPage(new Template()
                {
                    Name = file.Name,
                    PageName = "Views.Forms.MyFilePage",
                    Model = new MyFileLoadData() { Client = _client, MyFile = file, DataDictionary = dictionary },
                    PageBackButtonPressedFunc = async () =>
                    {
                        return true;
                    },
                    PageOkButtonPressedFunc = null
                }));
            }
            catch (Exception ex)
            {
                await App.DisplayAlert(Resources.Error, ex.Message, Resources.OK);
            }
            finally
            {
                App.HideLoading();
            }
        }

        async Task ReloadMyFiles(object obj = null)
        {
            try
            {
                // The list is cleared before the request. If the request throws, it stays empty
                // and MyFilesViewVisible keeps its previous value.
                MyFiles.Clear();
                SearchResults<MyFileBase> files = await BelvevelRestService.GetClientMyFiles(_client.Id);
                // A null result or zero items leaves the list empty, which sets MyFilesViewVisible
                // to false below.
                if (files != null && files.Items.Count > 0)
                {
                    files.Items.ForEach((x) => { MyFiles.Add(x); });
                }
                MyFilesViewVisible = MyFiles.Count > 0;
                // Raised explicitly because the collection instance never changes, so the MyFiles
                // setter would raise nothing.
                OnPropertyChanged("MyFiles");
            }
            catch (Exception ex)
            {
                await App.DisplayAlert(Resources.Error, ex.Message, Resources.OK);
            }
        }

        private async Task SaveButtonClicked(object obj = null)
        {
            App.ShowLoading();
            // SaveClient handles its own exceptions, so HideLoading is reached whether or not the
            // save worked. The toast only appears on success.
            bool success = await SaveClient();
            if (success)
            {
                App.Toast(Resources.UpdatedSuccess, 3000);
            }
            App.HideLoading();
        }

        public async Task<bool> SaveClient()
        {
            bool saveSuccess = false;
            try
            {
                // A null or empty Id means the client has not been stored yet. It is created, the
                // returned object replaces Client, Title takes its name, and success is set
                // without checking the result. Otherwise UpdateClient's boolean decides success.
                if (String.IsNullOrEmpty(_client.Id))
                {
                    Client = await BelvevelRestService.CreateClient(_client);
                    Title = Client.Name;
                    saveSuccess = true;
                }
                else
                {
                    saveSuccess = await BelvevelRestService.UpdateClient(_client);
                }
                // Client bindings are refreshed in both branches, not only when the setter
                // replaced the object.
                OnPropertyChanged("Client");
            }
            catch(Exception ex)
            {
                // Errors are shown to the user and not rethrown, so the method returns false.
                await App.Current.MainPage.DisplayAlert(Resources.Error, ex.Message, Resources.OK);
            }
            return saveSuccess;
        }

        async void EditButtonClicked(object obj)
        {
        }

        async void AvailableStatusClicked(object obj)
        {
            // These handlers await the 100 ms flash before doing anything else, so navigation
            // starts only after the row has reset.
            await UpdateSelectedItemColor(obj);
        }

        async void ContactInfoOptionClicked(object obj)
        {
            await UpdateSelectedItemColor(obj);
            await App.Current.MainPage.Navigation.PushAsync(new TemplateHostPage(new Template()
            {
                Name = Resources.ContactInfoPageTitle,
                PageName = "Views.Forms.AddContactPage",
                Model = this,
                PageBackButtonPressedFunc = async () =>
                {
                    if (Device.RuntimePlatform == Device.Android) // On android there seem to be an action that messes up the stack and causes the instance back to be null
                        await Task.Delay(500);
                    OnPropertyChanged("Client"); // This is to refresh the page in case anything has been updated/created.
                    return true;
                }
            }));
        }

        async void SignatureOptionClicked(object obj)
        {
            await UpdateSelectedItemColor(obj);
            await App.Current.MainPage.Navigation.PushAsync(new TemplateHostPage(new Template()
            {
                Name = Resources.ESignatureTitle,
                PageName = "Views.Forms.SignaturePage",
                Model = this,
                PageBackButtonPressedFunc = async () =>
                {
                    return true;
                }
            }));
        }

        /// <summary>
        /// Flashes the tapped Grid Gray-100 for 100 ms and then sets it to Transparent. The
        /// parameter must be a Grid, and the Gray-100 resource must hold a Color.
        /// </summary>
        private async Task UpdateSelectedItemColor(object obj)
        {
            object resourceColor;
            Application.Current.Resources.TryGetValue("Gray-100", out resourceColor);
            (obj as Grid).BackgroundColor = (Color)resourceColor;
            await Task.Delay(100);
            (obj as Grid).BackgroundColor = Color.Transparent;
        }
    }
}
