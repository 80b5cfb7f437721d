/*
 * Backs the add or edit floor dialog: it holds the name, description and plan bytes and validates
 * them through IDataErrorInfo. OK and Cancel record the outcome in ButtonResult before calling the
 * host's CloseDialog. Validation runs inside the indexer that WPF queries for the Name and
 * PlanPreview bindings. Each call adds or removes an entry in the messages dictionary, and
 * ValidatedInfo, Message and the per-field error properties all read from it. Choosing or removing
 * a plan replaces Plan, rebuilds PlanPreview and FloorSize, and rewrites the project's JPEG
 * thumbnail.
 */
using NLog;
using JaldeMex.Omega.Common.Controls;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Configuration;
using JaldeMex.Omega.Modules.Import;
using JaldeMex.Omega.UI.Design.Domains;
using JaldeMex.Omega.UI.Design.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using drawing = System.Drawing;

namespace JaldeMex.Omega.UI.Design.Floor
{
    public class FloorInformationViewModel : NotifyPropertyChangedBase, IDataErrorInfo, ICloseDialogInvoker
    {
        private readonly IEnumerable<string> floorNames;
        private readonly string currentProjectPath;
        private string name;
        private string description;
        /// <summary>
        /// Encoded image bytes of the plan; PlanPreview is built from them.
        /// </summary>
        private byte[] plan;
        /// <summary>
        /// Pixel size checked against MinimalFloorSize. It stays 0 x 0 until the constructor reads
        /// the preview.
        /// </summary>
        private drawing.Size floorSize = new drawing.Size(0, 0);
        private BitmapImage planPreview;
        /// <summary>
        /// Bytes of the bundled default plan, or null when that file could not be found.
        /// </summary>
        private readonly byte[] defaultPlan;
        /// <summary>
        /// Name the floor had when the dialog opened, or empty when adding; the duplicate check
        /// exempts it.
        /// </summary>
        private readonly string editedFloorName;
        private ICommand selectPlan;
        private ICommand removePlan;
        private ICommand ok;
        private ICommand cancel;
        /// <summary>
        /// Maps a field name to its error text, and an empty map means the form is valid. The
        /// indexer fills and clears it through AddErrorMessage and RemoveErrorMessage.
        /// </summary>
        private readonly Dictionary<string, string> messages = new Dictionary<string, string>();
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        private IImport import;
        private IProductImageHelper productImageHelper;
        private IDialogService dialogService;

        public string Name
        {
            get
            {
                return name;
            }

            set
            {
                name = value;
                OnPropertyChanged("Name");
            }
        }

        public string Description
        {
            get
            {
                return description;
            }

            set
            {
                description = value;
                OnPropertyChanged("Description");
            }
        }

        public Byte[] Plan
        {
            get { return plan; }
            set
            {
                plan = value;
                OnPropertyChanged("Plan");
            }
        }

        /// <summary>
        /// At its default of 0 x 0, every plan passes the PlanPreview check.
        /// </summary>
        public Size MinimalFloorSize { get; internal set; }
        /// <summary>
        /// Size of the plan the dialog opened with; RemovePlanExecute reuses it for the blank plan.
        /// </summary>
        public Size CurrentFloorSize { get; internal set; }
        public Size FloorSize
        {
            get
            {
                return floorSize;
            }

            set
            {
                if (floorSize != value)
                {
                    floorSize = value;
                    OnPropertyChanged("FloorSize");
                }
            }
        }
        public BitmapImage PlanPreview
        {
            get => planPreview;
            set
            {
                planPreview = value;
                OnPropertyChanged("PlanPreview");
            }
        }
        /// <summary>
        /// Bound to the OK button's IsEnabled. Having no setter, it relies on AddErrorMessage and
        /// RemoveErrorMessage to raise its change notification.
        /// </summary>
        public bool ValidatedInfo
        {
            get
            {
                return messages.Count == 0;
            }
        }

        public ICommand SelectPlan
        {
            get
            {
                return selectPlan ?? (selectPlan = new Common.Toolkit.DelegateCommand(SelectPlanExecute));
            }
        }

        public ICommand RemovePlan
        {
            get
            {
                return removePlan ?? (removePlan = new Common.Toolkit.DelegateCommand(RemovePlanExecute));
            }
        }

        public ICommand Ok
        {
            get
            {
                return ok ?? (ok = new DelegateCommand(OkExecute));
            }
        }

        public ICommand Cancel
        {
            get
            {
                return cancel ?? (cancel = new DelegateCommand(CancelExecute));
            }
        }

        public DialogButtonResult ButtonResult
        {
            get;
            set;
        }

        public Action CloseDialog
        {
            get;
            set;
        }

        /// <summary>
        /// Returns an empty string rather than null when there is no error, so a bound text shows
        /// nothing.
        /// </summary>
        public string ErrorMessageName
        {
            get
            {
                if (!messages.ContainsKey("Name"))
                {
                    return string.Empty;
                }

                return messages["Name"];
            }
        }

        public string ErrorMessagePlanPreview
        {
            get
            {
                if (!messages.ContainsKey("PlanPreview"))
                {
                    return string.Empty;
                }

                return messages["PlanPreview"];
            }
        }

        /// <summary>
        /// return error message
        /// </summary>
        public string Message
        {
            get
            {
                // Only one error is shown at a time, namely the first entry the dictionary
                // enumerates; the red TextBlock binds here.
                if (messages != null &&  messages.Any()) 
                { 
                    return messages.FirstOrDefault().Value; 
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Just to respect IDataErrorInfo interface
        /// </summary>
        public string Error
        {
            get { return null; }
        }

        /// <summary>
        /// WPF calls this for each binding with ValidatesOnDataErrors whenever the bound property
        /// changes. Besides returning the error, it updates messages, and that side effect keeps
        /// ValidatedInfo and Message current. Any other column name reports no error.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                string error = string.Empty;

                switch (columnName)
                {
                    case "Name":
                        {
                            // Cleared first, so a corrected name drops its old error and the
                            // checks below add one back only if it still applies.
                            RemoveErrorMessage("Name");

                            if (string.IsNullOrEmpty(name) || (name.Trim() == ""))
                            {
                                error = Resources_Design.msgErrorNameEmpty;
                                AddErrorMessage("Name", error);
                                return error;
                            }

                            if (floorNames != null)
                            {
                                foreach (string floorName in floorNames)
                                {
                                    // The comparison is trimmed, case-sensitive and exempts the
                                    // floor's original name. Editing "A" with existing names {"A",
                                    // "B"}, keeping "A " passes and typing "B" fails. When adding,
                                    // editedFloorName is empty, so every existing name is checked.
                                    if ((name.Trim() != editedFloorName.Trim()) && floorName.Trim() == name.Trim())
                                    {
                                        error = Resources_Design.msgErrorFloorNameDuplication;
                                        AddErrorMessage("Name", error);
                                        return error;
                                    }
                                }
                            }

                            break;
                        }
                    case "PlanPreview":
                        {
                            // Either side being too small fails. With a minimum of 800 x 600, a
                            // 1024 x 500 plan fails on height. FloorSize must already hold the new
                            // size when PlanPreview changes, because that change is what reruns
                            // this check.
                            if (FloorSize.Width < MinimalFloorSize.Width || FloorSize.Height < MinimalFloorSize.Height)
                            {
                                error = string.Format(Resources_Design.txtMinimalFloorImageSize, MinimalFloorSize.Width, MinimalFloorSize.Height);
                                AddErrorMessage("PlanPreview", error);
                            }
                            else
                            {
                                RemoveErrorMessage("PlanPreview");
                            }

                            break;
                        }
                    default:
                        {
                            break;
                        }
                }

                return error;
            }
        }

        public Dictionary<string, string> Messages
        {
            get
            {
                return messages;
            }
        }
        public FloorInformationViewModel(IEnumerable<string> floorNames, FloorViewModel floorEdited, string currentProjectPath)
        {
            import = DIHelper.GetRequiredService<IImport>() as IImport;
            productImageHelper = DIHelper.GetRequiredService<IProductImageHelper>() as IProductImageHelper;
            dialogService = DIHelper.GetRequiredService<IDialogService>() as IDialogService;
            // Services are resolved before the try block, so a failed lookup is not logged here.
            try
            {
                this.floorNames = floorNames;
                this.currentProjectPath = currentProjectPath;

                string initialName = string.Empty;
                // The default plan is looked up relative to the working directory first, then
                // beside the executing assembly. If neither exists, the dialog goes on with null
                // bytes and a 0 x 0 size.
                string defaultFloorFile = Path.Combine("Floor/Images/", "defaultFloorPlan.jpg");
                if (!File.Exists(defaultFloorFile))
                {
                    defaultFloorFile = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), defaultFloorFile);
                    if (!File.Exists(defaultFloorFile))
                    {
                        logger.Error("defaultFloorFile is not found, nor in relative path, nor in assembly local folder");
                        defaultFloorFile = null;
                    }
                }

                drawing.Size defaultPlanSize;
                if (defaultFloorFile != null)
                {
                    using (Image image = Image.FromFile(defaultFloorFile))
                    {
                        defaultPlan = import.ImageToByteArray(image);
                        defaultPlanSize = image.Size;
                    }
                }
                else
                {
                    defaultPlan = null;
                    defaultPlanSize = new Size(0, 0);
                }

                // Editing turns the floor's current plan back into bytes and takes
                // CurrentFloorSize from its pixel dimensions. Adding uses the default plan and its
                // size.
                if (floorEdited != null)
                {
                    this.editedFloorName = floorEdited.Name;
                    this.Name = floorEdited.Name;
                    Description = floorEdited.Description;
                    Plan = productImageHelper.GetBytesFromBitmapImage(floorEdited.Plan);
                    CurrentFloorSize = new Size(floorEdited.Plan.PixelWidth, floorEdited.Plan.PixelHeight);
                }
                else
                {
                    this.editedFloorName = string.Empty;
                    Name = initialName;
                    Description = string.Empty;

                    Plan = defaultPlan;
                    CurrentFloorSize = defaultPlanSize;
                }

                // Runs before the view sets DataContext, so no validation happens here; the
                // PlanPreview check first runs when the binding attaches.
                PlanPreview = import.ByteArrayToBitmapImage(Plan);
                FloorSize = new Size(PlanPreview.PixelWidth, PlanPreview.PixelHeight);

                // Defaults to No, so only OkExecute reports Yes.
                ButtonResult = DialogButtonResult.No;
            }
            catch (Exception ex)
            {
                // Logged and rethrown, so whoever creates the dialog sees the failure.
                logger.Error(ex, "error on FloorInformationVM {0}", ex);
                throw;
            }
        }
        /// <summary>
        /// Keeps the first message for a field, and a later error for the same field does not
        /// replace it.
        /// </summary>
        private void AddErrorMessage(string field, string error)
        {
            if (!Messages.ContainsKey(field))
            {
                Messages.Add(field, error);
            }

            // These notifications cover every derived property but not Name or PlanPreview, so
            // raising them does not re-enter the indexer.
            OnPropertyChanged("Messages");
            OnPropertyChanged("Message");
            OnPropertyChanged("ValidatedInfo");
            OnPropertyChanged("ErrorMessageName");
            OnPropertyChanged("ErrorMessagePlanPreview");
        }

        private void RemoveErrorMessage(string field)
        {
            if (Messages.ContainsKey(field))
            {
                Messages.Remove(field);
            }

            OnPropertyChanged("Messages");
            OnPropertyChanged("Message");
            OnPropertyChanged("ValidatedInfo");
            OnPropertyChanged("ErrorMessageName");
            OnPropertyChanged("ErrorMessagePlanPreview");
        }

        private void SelectPlanExecute()
        {
            try
            {
                string filename = import.SelectFloorPlan();
                // An empty or null file name, as from a cancelled selection, leaves the plan, its
                // preview and its size as they are.
                if (string.IsNullOrEmpty(filename))
                {
                    return;
                }
                else
                {
                    Image image;

                    if (Path.GetExtension(filename).ToLower() == ".pdf")
                    {
                        // PDFs are rendered to a bitmap at this size. A null result shows an
                        // information dialog and leaves every property unchanged.
                        image = productImageHelper.ConvertPdfToBitmap(filename, 1920, 1080); // 1920 x 1080

                        if (image == null)
                        {
                            dialogService.ShowDialog(Resources_Design.msgErrorImportFloorPlanPdf, true, Resources_Design.errorModalTitle, DialogServiceButtons.Default, DialogServiceIcon.Information);
                            return;
                        }

                        FloorSize = image.Size;
                    }
                    else
                    {
                        image = Image.FromFile(filename);
                        // Set before PlanPreview, so the validation triggered by the preview
                        // change sees the new size.
                        FloorSize = image.Size;
                    }

                    Plan = import.ImageToByteArray(image);
                    image.Dispose();
                    PlanPreview = import.ByteArrayToBitmapImage(Plan);

                    // The thumbnail is written right away, without waiting for OK or Cancel.
                    SavePlanForThumbnail(Plan);
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and shown in an error dialog instead of being rethrown, so
                // the form stays open.
                logger.Error(ex, "Error while importing a floor plan: {0}", ex);
                string strMessage = Resources_Design.msgErrorImportFloorPlan;
                dialogService.ShowDialog(strMessage, true, Resources_Design.errorModalTitle, DialogServiceButtons.Default, DialogServiceIcon.Error);
            }
        }

        private void RemovePlanExecute()
        {
            // The plan becomes a white bitmap as large as the plan the dialog opened with. Editing
            // a 1200 x 800 floor gives a 1200 x 800 white plan, which then faces the minimum-size
            // check like any other.
            int width = CurrentFloorSize.Width;
            int height = CurrentFloorSize.Height;

            Bitmap background = new Bitmap(width, height);
            using (Graphics graphics = Graphics.FromImage(background))
            {
                Rectangle rect = new Rectangle(0, 0, background.Width, background.Height);
                graphics.FillRectangle(Brushes.White, rect);
            }

            FloorSize = background.Size;
            Plan = import.ImageToByteArray(background);
            background.Dispose();
            PlanPreview = import.ByteArrayToBitmapImage(Plan);
            SavePlanForThumbnail(Plan);
        }

        private void SavePlanForThumbnail(byte[] floorPlan)
        {
            var desiredSize = new System.Drawing.Size(254, 145);

            var floorPlanImg = import.ByteArrayToImage(floorPlan);
            Image image = import.ResizeImage(floorPlanImg, desiredSize);
            // Swaps the project file's extension for jpg, so house.prj becomes house.jpg beside
            // it. Every plan change overwrites that file.
            string thumbnailPath = Path.ChangeExtension(currentProjectPath, "jpg");

            // The save happens only when IsFileLocked reports the file free, and it writes
            // the image explicitly as JPEG.
            if (!import.IsFileLocked(thumbnailPath))
                image.Save(thumbnailPath, ImageFormat.Jpeg);

            image.Dispose();
            floorPlanImg.Dispose();
        }

        private void OkExecute()
        {
            // ButtonResult is set before CloseDialog so the host can read it after closing. The
            // host must assign CloseDialog before OK can be pressed, or this throws.
            ButtonResult = DialogButtonResult.Yes;

            if (CloseDialog == null)
            {
                throw new NullReferenceException("CloseDialog action is null");
            }

            CloseDialog();
        }

        private void CancelExecute()
        {
            // Same order as OkExecute, recording No before closing.
            ButtonResult = DialogButtonResult.No;

            if (CloseDialog == null)
            {
                throw new NullReferenceException("CloseDialog action is null");
            }

            CloseDialog();
        }
    }
}
