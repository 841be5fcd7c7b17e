/*
 * Shows one document file passed in as MyFileLoadData, with its custom fields, a three-step status
 * tracker, a PDF preview and approval by signing. For the preview, the file's base64 Word template
 * is mail-merged with a copy of the load data's dictionary plus the custom field values, and
 * signature fields are filled with image bytes. The merged document is then converted to PDF and
 * pushed onto a viewer page. Approving sets the file to Signed, saves it through
 * BelvevelRestService, refreshes the tracker and emails the file's creator. Saving is allowed only
 * while the status is New, and the form is read-only otherwise.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Belvevel.AppLayout.Models;
using Belvevel.AppLayout.Views;
using Belvevel.Extensions;
using Belvevel.Models;
using Syncfusion.DocIO;
using Syncfusion.DocIO.DLS;
using Syncfusion.DocIORenderer;
using Syncfusion.Pdf;
using Syncfusion.XForms.ProgressBar;
using Xamarin.Forms;
using OfficeChartExportImageFormat = Syncfusion.OfficeChart.ExportImageFormat;

namespace Belvevel.ViewModels.Forms
{
    public class MyFileViewModel : CustomFieldListViewModel
    {
        /// <summary>
        /// Holds the file, client and merge data. Every MyFile access goes through it, so a model
        /// of another type leaves MyFile null.
        /// </summary>
        private MyFileLoadData _myFileLoadData;
        private System.Collections.ObjectModel.ObservableCollection<StatusTrackingModel> _statusTrackings;

        public Command ApproveMyFileCommand, ReloadStatusTrackingCommand;

        public MyFileViewModel(object model) : base(model)
        {
            if (model is MyFileLoadData)
            {
                _myFileLoadData = model as MyFileLoadData;
                CustomFieldItems = new System.Collections.ObjectModel.ObservableCollection<CustomField>();
                // Fields are copied in ascending Order, e.g. Orders 3, 1, 2 are listed as 1, 2, 3.
                MyFile.CustomFields.OrderBy(x => x.Order).ForEach(x => { CustomFieldItems.Add(x); });
            }

            // Builds the steps that ReloadStatusTrackings later updates in place.
            LoadStatusTrackings();
            ReloadRadialMenuItems();

            ApproveMyFileCommand = new Command(async () => { await ApproveMyDocumentButtonClicked(); });
            ReloadStatusTrackingCommand = new Command(() => { ReloadStatusTrackings(); });
        }

        public System.Collections.ObjectModel.ObservableCollection<StatusTrackingModel> StatusTrackings
        {
            get => _statusTrackings;
            set
            {
                _statusTrackings = value;
                OnPropertyChanged(nameof(StatusTrackings));
            }
        }

        /// <summary>
        /// Any status other than New makes the form read-only; this needs a non-null MyFile.
        /// </summary>
        public override bool IsReadOnly => MyFile.Status != DocumentStatus.New;

        public MyFile MyFile
        {
            get => _myFileLoadData?.MyFile;
            set
            {
                // Writes into the load data, so it needs the MyFileLoadData given to the
                // constructor.
                _myFileLoadData.MyFile = value;
                OnPropertyChanged(nameof(MyFile));
            }
        }

        public virtual string ImageUrl => MyFile.ImageUrl;

        /// <summary>
        /// Decodes the template, merges data and signatures into it, converts it to PDF and pushes
        /// a viewer page. Any exception shows a generic error instead.
        /// </summary>
        private async Task ShowMyFilePdfViewer(MyFile myFile)
        {
            App.ShowLoading("");
            try
            {
                // Returning here still runs finally, so the loading indicator is hidden.
                if (myFile == null)
                    return;

                var inputStream = new MemoryStream(Convert.FromBase64String(myFile.Document.Base64FileString));
                // Each signature merge field gets the bytes held under its own name, so
                // Client.Signature gets the client's signature, and a field with no bytes (such as
                // User.Signature, which the client's data lacks) gets no image.
                Func<string, MemoryStream> getClientSignatureStream = fieldName =>
                {
                    // Checks both that the key is present and that its value is non-null, so a key
                    // mapped to null also yields no image.
                    if (_myFileLoadData.DataDictionary.TryGetValue(fieldName, out var signature) && signature != null)
                    {
                        return new MemoryStream(_myFileLoadData.DataDictionary[fieldName] as byte[]);
                    }

                    return null;
                };

                // Works on a copy so the added keys never change the shared dictionary. Keys
                // already in the load data win over custom field values.
                var dataDictionary = new Dictionary<string, object>(_myFileLoadData.DataDictionary);
                foreach (var customField in CustomFieldItems)
                {
                    if (string.IsNullOrEmpty(customField.Name))
                        continue;

                    // Drop-downs merge as one boolean per option, keyed Name.Key. For example, a
                    // field Color with option Red selected adds Color.Red = true. Options with
                    // empty keys are skipped.
                    if (customField.DataType == DataType.DropDown ||
                        customField.DataType == DataType.MultiSelectDropDown)
                    {
                        foreach (var keyValue in customField.KeyValues)
                        {
                            if (string.IsNullOrEmpty(keyValue.Key))
                                continue;

                            var fieldKey = $"{customField.Name}.{keyValue.Key}";
                            if (!dataDictionary.ContainsKey(fieldKey))
                                dataDictionary.Add(fieldKey, keyValue.IsSelected);
                        }
                    }
                    else
                    {
                        // Other field types merge under the field name with their current value.
                        if (!dataDictionary.ContainsKey(customField.Name))
                            dataDictionary.Add(customField.Name, customField.Value);
                    }
                }

                inputStream = AssembleWordDocument(dataDictionary, inputStream, getClientSignatureStream);
                var exportStream = LoadDocumentToPdfStream(inputStream);
                // A null stream here yields no PDF and is reported with the generic error.
                if (exportStream == null)
                {
                    await App.DisplayAlert(Properties.Resources.Error, Properties.Resources.SomethingWentWrong,
                        Properties.Resources.OK);
                    return;
                }

                // The viewer page takes the PDF stream as its model; its back handler returns true
                // and it has no OK handler.
                await Application.Current.MainPage.Navigation.PushAsync(new TemplateHostPage(
                    new Template
                    {
                        Name = Properties.Resources.MyFileViewer,
                        PageName = "Views.Forms.PdfViewerPage",
                        Model = exportStream,
                        PageBackButtonPressedFunc = async () => { return true; },
                        PageOkButtonPressedFunc = null
                    }));
            }
            catch (Exception ex)
            {
                await App.DisplayAlert(Properties.Resources.Error, Properties.Resources.SomethingWentWrong,
                    Properties.Resources.OK);
            }
            finally
            {
                App.HideLoading();
            }
        }

        /// <summary>
        /// Renders charts as JPEG, disposes the renderer and Word document, then saves the PDF into
        /// a new stream. Null input returns null.
        /// </summary>
        private MemoryStream LoadDocumentToPdfStream(MemoryStream wordDocumentStream)
        {
            if (wordDocumentStream != null)
            {
                var wordDocument = new WordDocument(wordDocumentStream, FormatType.Automatic);
                var render = new DocIORenderer
                {
                    Settings =
                    {
                        ChartRenderingOptions = {ImageFormat = OfficeChartExportImageFormat.Jpeg}
                    }
                };

                var pdfDocument = render.ConvertToPDF(wordDocument);
                render.Dispose();
                wordDocument.Dispose();

                var exportStream = new MemoryStream();
                pdfDocument.Save(exportStream);
                pdfDocument.Close();
                return exportStream;
            }

            return null;
        }

        protected override bool CanExecuteViewPdfCommand(object arg) => true;
        /// <summary>
        /// Save follows the same rule as IsReadOnly: only New files can be changed.
        /// </summary>
        protected override bool CanExecuteSaveCommand(object arg) => MyFile.Status == DocumentStatus.New;

        protected override async Task OnViewPdfButtonClicked(object obj)
        {
            await ShowMyFilePdfViewer(MyFile);
        }

        /// <summary>
        /// A false result from UpdateMyFile shows nothing; an exception shows its message.
        /// </summary>
        protected override async Task OnSaveButtonClicked(object obj)
        {
            App.ShowLoading("");
            try
            {
                if (await BelvevelRestService.UpdateMyFile(_myFileLoadData.MyFile))
                {
                    App.Toast(Properties.Resources.ChangesApplied, 3000);
                }
            }
            catch (Exception ex)
            {
                await App.DisplayAlert(Properties.Resources.Error, ex.Message, Properties.Resources.OK);
            }
            finally
            {
                App.HideLoading();
            }
        }

        /// <summary>
        /// Does nothing, so the calls to it in the constructor and after approval have no effect.
        /// </summary>
        public override void ReloadRadialMenuItems()
        {
        }

        /// <summary>
        /// After the user confirms, marks the file Signed with the current UTC time and saves it.
        /// On success it refreshes the tracker and bindings, then emails the creator using the
        /// MyFileSignedNotification template.
        /// </summary>
        private async Task ApproveMyDocumentButtonClicked()
        {
            try
            {
                // Files that are not New return without asking; finally still calls HideLoading.
                if (MyFile.Status != DocumentStatus.New)
                    return;

                var result = await UserDialogs.Instance.ConfirmAsync(Properties.Resources.SignDocument);
                if (result)
                {
                    App.ShowLoading("");
                    // Status and signed date are set before the update; if the call fails or
                    // returns false they are put back, so the file stays New as on the server.
                    var signedDate = MyFile.SignedDate;
                    MyFile.Status = DocumentStatus.Signed;
                    MyFile.SignedDate = DateTime.UtcNow;
                    var updated = false;
                    try
                    {
                        updated = await BelvevelRestService.UpdateMyFile(MyFile);
                    }
                    finally
                    {
                        if (!updated)
                        {
                            MyFile.Status = DocumentStatus.New;
                            MyFile.SignedDate = signedDate;
                        }
                    }

                    if (updated)
                    {
                        App.Toast(Properties.Resources.DocumentApproved, 3000);

                        // The tracker is updated in place, then IsReadOnly and MyFile are raised
                        // so that bindings show the Signed state.
                        ReloadRadialMenuItems();
                        ReloadStatusTrackings();
                        OnPropertyChanged(nameof(IsReadOnly));
                        OnPropertyChanged(nameof(MyFile));

                        // The creator is looked up by CreatedById. A null result or an empty list
                        // sends no email.
                        var myFileUser = await BelvevelRestService.GetUsers(new UserSearch
                            {UserId = MyFile.CreatedById});

                        var firstOrDefault = myFileUser?.Items.FirstOrDefault();
                        if (firstOrDefault != null)
                        {
                            // The placeholders use double braces. Any exception from here on shows
                            // the error alert, while the file stays Signed because the save
                            // already succeeded.
                            var email = new TemplateEmailRequest
                            {
                                Template = new TemplateSearch {Name = "MyFileSignedNotification"},
                                ToAddresses = new[] {firstOrDefault.Email},
                                ContentFields = new List<CustomFieldBase>
                                {
                                    new CustomFieldBase
                                        {Name = "{{UserName}}", Value = firstOrDefault.FullName},
                                    new CustomFieldBase
                                        {Name = "{{ClientName}}", Value = _myFileLoadData.Client.Name},
                                    new CustomFieldBase {Name = "{{FileName}}", Value = MyFile.Name},
                                    new CustomFieldBase {Name = "{{ImageUrl}}", Value = MyFile.ImageUrl}
                                }
                            };

                            await BelvevelRestService.SendEmailTemplate(email);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                await App.DisplayAlert(Properties.Resources.Error, ex.Message, Properties.Resources.OK);
            }
            finally
            {
                App.HideLoading();
            }
        }

        /// <summary>
        /// Merges one record into the Word template and returns the result as a new Word2007
        /// stream, or null when dataDictionary is null.
        /// </summary>
        private MemoryStream AssembleWordDocument(IDictionary<string, object> dataDictionary,
            MemoryStream wordDocumentStream, Func<string, MemoryStream> getSignatureStream = null)
        {
            if (dataDictionary == null)
                return null;

            using (var wordDocument = new WordDocument(wordDocumentStream, FormatType.Automatic))
            {
                var mergeSignatureIndices = new List<WordImageParagraph>();

                // Only the two signature fields get an image stream. For each one, the owning
                // paragraph and the field's position in it are recorded so the inserted item can
                // be found after the merge.
                wordDocument.MailMerge.MergeImageField += (sender, args) =>
                {
                    if (args.FieldName == "Client.Signature" || args.FieldName == "User.Signature")
                    {
                        args.ImageStream = getSignatureStream(args.FieldName);
                        var ownerParagraph = args.CurrentMergeField.OwnerParagraph;
                        if (ownerParagraph != null)
                        {
                            mergeSignatureIndices.Add(new WordImageParagraph
                            {
                                Paragraph = ownerParagraph,
                                Index = ownerParagraph.Items.IndexOf(args.CurrentMergeField)
                            });
                        }
                    }
                };

                var dictionaries = new List<IDictionary<string, object>>();
                dictionaries.Add(dataDictionary);
                // Wraps the single dictionary as a one-row table with an empty name, so
                // ExecuteGroup merges exactly one record.
                var owners = new MailMergeDataTable("", dictionaries);
                wordDocument.MailMerge.ExecuteGroup(owners);

                // The item at each recorded index is resized to 65 wide and 40 high when it is a
                // picture; any other item is left as is.
                foreach (var item in mergeSignatureIndices)
                {
                    var wPicture = item.Paragraph.Items[item.Index] as WPicture;
                    if (wPicture != null)
                    {
                        wPicture.Height = 40;
                        wPicture.Width = 65;
                    }
                }

                var outputStream = new MemoryStream();
                // The using block disposes the Word document after saving, while the returned
                // stream stays open for the PDF step.
                wordDocument.Save(outputStream, FormatType.Word2007);
                return outputStream;
            }
        }

        /// <summary>
        /// Rebuilds the New, Signed and Completed steps from the current status and dates. A null
        /// file leaves the tracker unchanged.
        /// </summary>
        public void LoadStatusTrackings()
        {
            if (MyFile == null)
                return;

            var statusTrackings = new System.Collections.ObjectModel.ObservableCollection<StatusTrackingModel>();

            var docStatus = MyFile.Status;
            // New is in progress only while the file is New. For example, a Signed file shows New
            // completed, Signed completed and Completed not started.
            statusTrackings.Add(new StatusTrackingModel
            {
                Title = DocumentStatus.New.ToString(),
                TitleStatus = "Created",
                Date = MyFile.CreatedDate.ToShortDateString(),
                StepStatus = docStatus == DocumentStatus.New ? StepStatus.InProgress : StepStatus.Completed,
            });
            // Uses >=, so any status ordered at or after Signed in the enum counts as signed,
            // including Completed.
            statusTrackings.Add(new StatusTrackingModel
            {
                Title = DocumentStatus.Signed.ToString(),
                TitleStatus = docStatus >= DocumentStatus.Signed ? "Signed" : string.Empty,
                Date = docStatus >= DocumentStatus.Signed && MyFile.SignedDate.HasValue
                    ? MyFile.SignedDate.Value.ToShortDateString()
                    : string.Empty,
                StepStatus = docStatus >= DocumentStatus.Signed ? StepStatus.Completed : StepStatus.NotStarted
            });

            // Only the Completed status fills this step and sets its progress to 100.
            statusTrackings.Add(new StatusTrackingModel
            {
                Title = DocumentStatus.Completed.ToString(),
                TitleStatus = docStatus == DocumentStatus.Completed ? "Completed" : string.Empty,
                Date = docStatus == DocumentStatus.Completed && MyFile.CompletedDate.HasValue
                    ? MyFile.CompletedDate.Value.ToShortDateString()
                    : string.Empty,
                StepStatus = docStatus == DocumentStatus.Completed ? StepStatus.Completed : StepStatus.NotStarted,
                ProgressValue = docStatus == DocumentStatus.Completed ? 100 : 0
            });

            // Raises a change with null before the new collection, so bound views are cleared and
            // then receive the fresh steps.
            StatusTrackings = null;
            StatusTrackings = statusTrackings;
        }

        /// <summary>
        /// Updates the step matching the current status (and, when Signed, completes New); First
        /// throws if LoadStatusTrackings never ran for this file.
        /// </summary>
        public void ReloadStatusTrackings()
        {
            if (MyFile == null)
                return;

            var docStatus = MyFile.Status;
            switch (docStatus)
            {
                // Steps are found by title, which LoadStatusTrackings set to the enum names; a New
                // status matches no case and changes nothing.
                case DocumentStatus.Signed:
                    var signedStatus = StatusTrackings
                        .Where(cs => cs.Title == DocumentStatus.Signed.ToString())
                        .First();
                    // The New step is done once the file is signed.
                    StatusTrackings.First(cs => cs.Title == DocumentStatus.New.ToString()).StepStatus = StepStatus.Completed;
                    // Uses the enum name, which equals the literal Signed that LoadStatusTrackings
                    // assigns.
                    signedStatus.TitleStatus = DocumentStatus.Signed.ToString();
                    signedStatus.Date =
                        MyFile.SignedDate == null ? string.Empty : MyFile.SignedDate.Value.ToShortDateString();
                    signedStatus.StepStatus = StepStatus.Completed;

                    break;
                // Only the Completed step is updated here; New and Signed keep what they showed
                // before.
                case DocumentStatus.Completed:
                    var completedStatus = StatusTrackings
                        .Where(cs => cs.Title == DocumentStatus.Completed.ToString())
                        .First();
                    completedStatus.TitleStatus = DocumentStatus.Completed.ToString();
                    completedStatus.Date = MyFile.CompletedDate == null
                        ? string.Empty
                        : MyFile.CompletedDate.Value.ToShortDateString();
                    completedStatus.StepStatus = StepStatus.Completed;
                    break;
            }
        }
    }
}
