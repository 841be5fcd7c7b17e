using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Belvevel.Controls;
using Belvevel.ViewModels.Profile;
using SignaturePad.Forms;
using Xamarin.Forms;

namespace Belvevel.ViewModels.Forms
{
    /// <summary>
    /// Draws and keeps the client's signature: the points and a PNG image of them are saved on the
    /// client held by the chat profile view model.
    /// </summary>
    public class SignatureViewModel : BaseViewModel
    {
        private readonly ChatProfileViewModel _parentViewModel;
        private Point[] _currentSignature;

        public SignatureViewModel(object model)
        {
            _parentViewModel = model as ChatProfileViewModel;
            // Apply can run while the pad (its parameter) holds a drawing; every change re-asks.
            SaveCommand = new Command(async obj => await SaveButtonClicked((ESignaturePadView)obj), obj => obj is ESignaturePadView pad && !pad.IsBlank);
            StrokeCompletedCommand = new Command(() => SaveCommand.ChangeCanExecute());
            ClearedCommand = new Command(() => SaveCommand.ChangeCanExecute());
            LoadVectorCommand = new Command(() =>
            {
                CurrentSignature = _parentViewModel.Client.SignaturePoints;
                SaveCommand.ChangeCanExecute();
            });
        }

        public Command SaveCommand { get; }

        public Command StrokeCompletedCommand { get; }

        public Command ClearedCommand { get; }

        public Command LoadVectorCommand { get; }

        public bool HasSavedSignature => _parentViewModel.Client.SignaturePoints?.Length > 0;

        /// <summary>
        /// The points on the pad, kept in step with it by CaptureSignaturePointsBehavior.
        /// </summary>
        public Point[] CurrentSignature
        {
            get => _currentSignature;
            set
            {
                _currentSignature = value;
                OnPropertyChanged(nameof(CurrentSignature));
            }
        }

        private async Task SaveButtonClicked(ESignaturePadView pad)
        {
            App.ShowLoading("");
            try
            {
                _parentViewModel.Client.SignaturePoints = pad.Points.ToArray();
                using (var image = await pad.GetImageStreamAsync(SignatureImageFormat.Png))
                using (var png = new MemoryStream())
                {
                    await image.CopyToAsync(png);
                    _parentViewModel.Client.Signature = png.ToArray();
                }
                if (await _parentViewModel.SaveClient())
                {
                    App.Toast(Properties.Resources.UpdatedSuccess, 3000);
                }
            }
            finally
            {
                App.HideLoading();
            }
        }
    }
}
