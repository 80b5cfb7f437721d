/*
 * Backs the dialog that edits a solution's name, description, domain flags, thumbnail and icon. It
 * is built empty for a new solution, or from a SolutionToSerialize to edit one, in which case the
 * stored base64 strings are turned back into previews. Each image command reads a chosen file,
 * keeps its bytes as a base64 string for saving and shows a preview built from the same bytes. The
 * Name indexer drives WPF validation and keeps Message and ValidatedInfo in step, while Ok and
 * Cancel record ButtonResult before calling the CloseDialog action that the dialog host must set.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using NLog;
using JaldeMex.Omega.Common.Controls;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Configuration;
using JaldeMex.Omega.Modules.Import;
using JaldeMex.Omega.UI.Design.Resources;

namespace JaldeMex.Omega.UI.Design.Solution
{
    public class SolutionInformationViewModel : NotifyPropertyChangedBase, IDataErrorInfo, ICloseDialogInvoker
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();
        private string name;

        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                OnPropertyChanged("Name");
            }
        }

        private string description;

        public string Description
        {
            get { return description; }
            set
            {
                description = value;
                OnPropertyChanged("Description");
            }
        }

        private string message;

        public string Message
        {
            get { return message; }
            set
            {
                message = value;
                OnPropertyChanged("Message");
            }
        }

        /// <summary>
        /// Mirrors the outcome of the last Name check in the indexer; nothing else in this class
        /// sets it, so it stays false until Name is first validated.
        /// </summary>
        private bool validatedInfo;

        public bool ValidatedInfo
        {
            get { return validatedInfo; }
            set
            {
                validatedInfo = value;
                OnPropertyChanged("ValidatedInfo");
            }
        }

        private ICommand ok;

        /// <summary>
        /// Each command is created on first read and cached, so bindings always get the same
        /// instance.
        /// </summary>
        public ICommand Ok
        {
            get { return ok ?? (ok = new DelegateCommand(OkExecute)); }
        }

        private ICommand cancel;

        public ICommand Cancel
        {
            get { return cancel ?? (cancel = new DelegateCommand(CancelExecute)); }
        }

        private ICommand selectThumbnail;

        public ICommand SelectThumbnail
        {
            get { return selectThumbnail ?? (selectThumbnail = new DelegateCommand(SelectThumbnailExecute)); }
        }

        private ICommand selectIcon;

        public ICommand SelectIcon
        {
            get { return selectIcon ?? (selectIcon = new DelegateCommand(SelectIconExecute)); }
        }

        public DialogButtonResult ButtonResult { get; set; }

        public Action CloseDialog { get; set; }

        public string Error { get { return null; } }

        public bool IsHeating { get; set; }
        public bool IsBlinds { get; set; }
        public bool IsCooling { get; set; }
        public bool IsShutters { get; set; }
        public bool IsVentilation { get; set; }
        public bool IsLighting { get; set; }

        private BitmapImage thumbnailPreview;
        public BitmapImage ThumbnailPreview
        {
            get { return thumbnailPreview; }
            set
            {
                thumbnailPreview = value;
                OnPropertyChanged("ThumbnailPreview");
            }
        }

        private BitmapImage iconPreview;
        public BitmapImage IconPreview
        {
            get { return iconPreview; }
            set
            {
                iconPreview = value;
                OnPropertyChanged("IconPreview");
            }
        }

        /// <summary>
        /// Hold the base64 form of the chosen image bytes; only these strings are carried into
        /// JSON, while the previews are for display.
        /// </summary>
        public string StringThumbnailForSerialization { get; private set; }
        public string StringIconForSerialization { get; private set; }

        private IImport import;
        private IProductImageHelper productImageHelper;
        private IDialogService dialogService;


        /// <summary>
        /// Resolves the import, image and dialog services; ButtonResult starts as Cancel, so a
        /// dialog closed any other way than Ok reads as cancelled.
        /// </summary>
        public SolutionInformationViewModel()
        {
            import = DIHelper.GetRequiredService<IImport>() as IImport;
            productImageHelper = DIHelper.GetRequiredService<IProductImageHelper>() as IProductImageHelper;
            dialogService = DIHelper.GetRequiredService<IDialogService>() as IDialogService;
            ButtonResult = DialogButtonResult.Cancel;
        }


        /// <summary>
        /// Chains to the default constructor first so that import is resolved before StringToImage
        /// rebuilds the previews from the stored strings.
        /// </summary>
        public SolutionInformationViewModel(SolutionToSerialize solution) : this()
        {
            Name = solution.Name;
            Description = solution.Description;
            IsHeating = solution.IsHeating;
            IsBlinds = solution.IsBlinds;
            IsCooling = solution.IsCooling;
            IsShutters = solution.IsShutters;
            IsVentilation = solution.IsVentilation;
            IsLighting = solution.IsLighting;
            StringThumbnailForSerialization = solution.ImageForSerialization;
            ThumbnailPreview = import.StringToImage(StringThumbnailForSerialization);
            StringIconForSerialization = solution.IconForSerialization;
            IconPreview = import.StringToImage(StringIconForSerialization);
        }

        /// <summary>
        /// Sets the result before closing so the caller reads Ok once the dialog returns; if no
        /// host has set CloseDialog it throws rather than leaving the dialog open silently.
        /// </summary>
        private void OkExecute()
        {
            ButtonResult = DialogButtonResult.Ok;

            if (CloseDialog == null)
            {
                throw new NullReferenceException("CloseDialog action is null");
            }
            CloseDialog();
        }

        private void CancelExecute()
        {
            ButtonResult = DialogButtonResult.Cancel;

            if (CloseDialog == null)
            {
                throw new NullReferenceException("CloseDialog action is null");
            }
            CloseDialog();
        }

        private void SelectThumbnailExecute()
        {
            try
            {
                // On a null path the method returns and the current thumbnail and its string stay
                // as they were.
                string imageFilePath = import.SelectImportImage();
                if (imageFilePath == null)
                {
                    return;
                }

                using (Image image = Image.FromFile(imageFilePath))
                {
                    // The thumbnail is kept at its source size; the same byte array feeds both the
                    // base64 string and the preview, so what is shown matches what is saved.
                    byte[] imageByteArray = import.ImageToByteArray(image);
                    StringThumbnailForSerialization = Convert.ToBase64String(imageByteArray);

                    this.ThumbnailPreview = import.ByteArrayToBitmapImage(imageByteArray);
                }
            }
            catch (Exception ex)
            {
                // Failures from reading, converting or previewing the file all end here: they are
                // logged with the exception and reported through the dialog service instead of
                // escaping the command.
                logger.Error(ex, $"error on SelectThumbnailExecute: {ex}");
                string msg = Resources_Design.msgErrorImportThumbnail;
                dialogService.ShowDialog(msg, true, Resources_Design.errorModalTitle);
            }
        }

        private void SelectIconExecute()
        {
            try
            {
                string imageFilePath = import.SelectImportImage();
                if (imageFilePath == null)
                {
                    return;
                }
                using (Image image = Image.FromFile(imageFilePath))
                {
                    // scale image to 21x21 pixels
                    using (Bitmap resizedImage = productImageHelper.ScaleBitmap(image, 21, 21))
                    {
                        // Bytes come from the 21x21 bitmap, so both the saved string and the preview hold
                        // the scaled icon, not the source file.
                        byte[] imageByteArray = import.ImageToByteArray(resizedImage);
                        StringIconForSerialization = Convert.ToBase64String(imageByteArray);

                        this.IconPreview = import.ByteArrayToBitmapImage(imageByteArray);
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, $"error on SelectIconExecute: {ex}");
                string msg = Resources_Design.msgErrorImportThumbnail;
                dialogService.ShowDialog(msg, true, Resources_Design.errorModalTitle);
            }
        }

        /// <summary>
        /// Called by WPF binding validation for each bound property; only Name is checked. Null,
        /// empty or whitespace-only names such as "   " fail: Message gets the error text,
        /// ValidatedInfo goes false and the text is returned as the binding error. A valid name
        /// clears Message and sets ValidatedInfo true. Other property names return whatever Message
        /// holds, so they carry the current Name error too.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                if (columnName == "Name")
                {
                    Message = string.Empty;
                    if (string.IsNullOrEmpty(name) || name.Trim() == "")
                    {
                        ValidatedInfo = false;
                        Message = Resources_Design.msgErrorSolutionNameEmpty;
                        return Message;
                    }

                    ValidatedInfo = true;
                }
                return Message;
            }
        }
    }
}
