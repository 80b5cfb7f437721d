/*
 * Presents one saved solution as a catalog entry. The constructor copies the solution's name,
 * description, date, flags, images and footprint into the base catalog properties, and builds a
 * product list from its bus and power devices. ComputeGhostSize rescales the footprint whenever
 * the catalog's zoom changes. The delete and edit commands act on the solution's file through
 * JSONfileHelper and then reload the owning SolutionCatalogViewModel so the catalog shows the
 * change; the export command writes the solution to a file chosen in a save dialog.
 */
using System.Windows.Input;

using NLog;
using JaldeMex.Omega.Common.Controls;
using JaldeMex.Omega.Common.Controls.Catalog;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Configuration;
using JaldeMex.Omega.Modules.Import;
using DesignResources = JaldeMex.Omega.UI.Design.Resources.Resources_Design;

using System;
using System.IO;
using System.Text;

namespace JaldeMex.Omega.UI.Design.Solution
{
    public class SolutionCatalogProductViewModel : CatalogProductViewModel
    {
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Unzoomed footprint height and width, computed as MaxY minus MinY and MaxX minus MinX;
        /// both stay 0 when the solution has no items.
        /// </summary>
        private readonly double _solutionHeight;

        private readonly double _solutionWidth;

        /// <summary>
        /// Decodes the solution's stored image and icon strings into images.
        /// </summary>
        private IImport import;

        private IDialogService dialogService;

        /// <summary>
        /// Solution is the object that export serializes; delete and edit look up its file by Id.
        /// </summary>
        public SolutionToSerialize Solution { get; set; }

        /// <summary>
        /// Gets the content of device list.
        /// </summary>
        /// <value>
        /// The content of device list.
        /// </value>
        public override string ProductList { get; }

        /// <summary>
        /// Gets the solution catalog from the view model
        /// Used to refresh the catalog when solutions change
        /// </summary>
        public SolutionCatalogViewModel SolutionCatalogVM { get; }

        /// <summary>
        /// Taken from IsZallanexSolution; it picks the default icon and blocks deletion.
        /// </summary>
        public override bool IsZallanex { get; }
        /// <summary>
        /// The solution buttons are enabled only in configuration mode.
        /// </summary>
        /// <value>
        ///   <c>true</c> if buttons should be enabled; otherwise, <c>false</c>.
        /// </value>
        public override bool SolutionButtonsEnabled => SolutionCatalogVM.DesignViewModel != null && SolutionCatalogVM.DesignViewModel.ApplicationMode == ApplicationMode.Configuration;

        // Constructor for a figure that exists in the solutions catalog
        public SolutionCatalogProductViewModel(SolutionToSerialize _solution, SolutionCatalogViewModel solCatalogVM)
        {
            import = DIHelper.GetRequiredService<IImport>() as IImport;

            // Fetched once here and reused by the dialogs of every command below.
            dialogService = DIHelper.GetRequiredService<IDialogService>() as IDialogService;

            this.Solution = _solution;

            SolutionCatalogVM = solCatalogVM;

            // Label and Model both hold the solution name.
            Label = _solution.Name;

            Model = _solution.Name;

            // A null description becomes empty, so SmallLabel, which repeats the description,
            // never holds null.
            Description = _solution.Description ?? string.Empty;

            SmallLabel = Description;

            IsZallanex = _solution.IsZallanexSolution;

            if (_solution.ItemsToSave != null)
            {
                // Example: MinY 100 and MaxY 250 give a height of 150, and a later zoom of 2 makes
                // the ghost rectangle 300 high.
                _solutionHeight = _solution.ItemsToSave.MaxY - _solution.ItemsToSave.MinY;

                _solutionWidth = _solution.ItemsToSave.MaxX - _solution.ItemsToSave.MinX;

                MarginLeft = _solution.ItemsToSave.MarginLeft;

                MarginRight = _solution.ItemsToSave.MarginRight;

                MarginTop = _solution.ItemsToSave.MarginTop;

                MarginBottom = _solution.ItemsToSave.MarginBottom;

                // The ghost rectangle is sized for zoom 1 until the catalog calls
                // ComputeGhostSize.
                GhostRectHeight = _solutionHeight;

                GhostRectWidth = _solutionWidth;
            }

                DateOfCreation = _solution.Date;

                IsSolution = true;

                if (_solution.ImageForSerialization != null)
                {
                    Image = import.StringToImage(_solution.ImageForSerialization);
                }

                // A stored icon string wins; otherwise the helper supplies a default solutions
                // icon chosen by IsZallanex.
                if (_solution.IconForSerialization != null)
                {
                    IconMediumSource = (System.Windows.Media.Imaging.BitmapSource)import.StringToImage(_solution.IconForSerialization);
                }
                else
                {
                    IconMediumSource = (System.Windows.Media.Imaging.BitmapSource)productImageHelper.GetSolutionsImage(IsZallanex);
                }

                IconDisplaySize = productImageHelper.CatalogIconDisplaySize;

            // Builds one line per device as "Name: id" followed by a newline, listing bus devices
            // first and then power devices.
            if (_solution.ItemsToSave != null)
            {
                StringBuilder myDescription = new StringBuilder();

                if (_solution.ItemsToSave.BusDevices != null)
                {
                    foreach (SDevice myDevice in _solution.ItemsToSave.BusDevices)
                    {
                        // Power devices have no CatalogProductID, so their ProductId is shown
                        // instead.
                        string catalogProductId = myDevice.CatalogProductID ?? myDevice.ProductId;
                        myDescription.Append($"{myDevice.Name}: {catalogProductId}\n");
                    }
                }

                if (_solution.ItemsToSave.PowerDevices != null)
                {
                    foreach (SDevice myDevice in _solution.ItemsToSave.PowerDevices)
                    {
                        string catalogProductId = myDevice.CatalogProductID ?? myDevice.ProductId;
                        myDescription.Append($"{myDevice.Name}: {catalogProductId}\n");
                    }
                }

                // ProductList starts null and string concatenation treats null as empty, so it
                // ends up holding only these device lines.
                ProductList += myDescription.ToString();
            }
        }

        #region GhostRect management

        /// <summary>
        /// Scales from the stored unzoomed sizes, so repeated calls with different zooms never
        /// compound: a height of 150 at zoom 0.5 gives 75.
        /// </summary>
        public void ComputeGhostSize(double zoom)
        {
            GhostRectHeight = _solutionHeight * zoom;
            GhostRectWidth = _solutionWidth * zoom;
        }

        #endregion

        #region Operations on catalog

        /// <summary>
        /// The command is created on first access and cached in _deleteSolution.
        /// </summary>
        public ICommand DeleteSolution => _deleteSolution ??
                                  (_deleteSolution =
                                      new DelegateCommand(DeleteSolutionExecute));

        private ICommand _deleteSolution;

        private void DeleteSolutionExecute()
        {
            // Nothing happens for a solution without an Id or one flagged IsZallanexSolution;
            // otherwise the user must confirm with OK.
            if (Solution != null && Solution.Id != null && Solution.IsZallanexSolution == false)
            {
                if (dialogService.ShowDialog(DesignResources.deleteSolution, true, DesignResources.titleDeleteSolution, DialogServiceButtons.OkCancel, DialogServiceIcon.Question) == UserInputResult.Ok)
                {
                    try
                    {
                        var jsonFileHelper = new JSONfileHelper();
                        // The catalog reloads only when DeleteFile reports success; a false result
                        // leaves the entry shown and displays no message.
                        if (jsonFileHelper.DeleteFile(Solution.Id))
                        {
                            if (SolutionCatalogVM != null)
                            {
                                SolutionCatalogVM.InitializeProducts();
                            }
                        }
                    }
                    catch(Exception ex)
                    {
                        // Any exception during deletion is logged with the id and reported in an
                        // error dialog instead of propagating.
                        logger.Error(ex, "Error while deleting solution id {0}.\n{1}", Solution.Id, ex);
                        dialogService.ShowDialog(DesignResources.msgErrorDeletingSolution, true, DesignResources.errorModalTitle, DialogServiceButtons.Ok);
                    }
                }
            }
        }

        public ICommand EditSolution => _editSolution ?? 
                                        (_editSolution = 
                                            new DelegateCommand<SolutionCatalogViewModel>(EditSolutionExecute));
        private ICommand _editSolution;

        /// <summary>
        /// Reads the solution back from its file rather than using Solution, and opens an
        /// information dialog prefilled from it. On OK it writes a new solution, built from the
        /// dialog's values and the same Id, to the original path.
        /// </summary>
        private void EditSolutionExecute(SolutionCatalogViewModel solCatalog)
        {
            // Without an Id there is no file to edit, so the command does nothing.
            if (Solution.Id != null)
            {
                try
                {
                    var jsonFileHelper = new JSONfileHelper();

                    // Read old solution file and path.
                    var solutionAndPath = jsonFileHelper.RetrieveSolutionFromFile(Solution.Id);

                    // Set solutionEditionInformation with copy of OldSolution, so it doesn't change.
                    SolutionInformation solutionInformation = new SolutionInformation(solutionAndPath.Item1);

                    // Open solution information.
                    dialogService.ShowDialog(solutionInformation, solutionInformation.ViewModel, true, DesignResources.titleEditSolution);
                    // Any result other than Ok leaves the file unchanged.
                    if (solutionInformation.ViewModel.ButtonResult == DialogButtonResult.Ok)
                    {
                        /* Make editions to solution. */
                        // Make a new solution with new edition infos.
                        SolutionToSerialize newSolution = new SolutionToSerialize(solutionInformation.ViewModel, Solution.Id);

                        // The edited solution is written to the same path that
                        // RetrieveSolutionFromFile returned.
                        jsonFileHelper.EditExistingFile(newSolution, solutionAndPath.Item2);

                        if (SolutionCatalogVM != null)
                        {
                            SolutionCatalogVM.InitializeProducts();
                        }
                    }
                }
                catch(Exception ex)
                {
                    logger.Error(ex, "Error while editing solution.\n{0}", ex);
                    dialogService.ShowDialog(DesignResources.msgErrorEditingSolution, true, DesignResources.errorModalTitle, DialogServiceButtons.Ok);
                }
            }
        }

        public ICommand ExportSolution => _exportSolution ?? 
                              (_exportSolution = new DelegateCommand(ExportSolutionExecute));

        private ICommand _exportSolution;

        /// <summary>
        /// Serializes the in-memory Solution to JSON and writes it as a single line to a .Sls file
        /// chosen in a save dialog.
        /// </summary>
        private void ExportSolutionExecute()
        {
            var saveFileDlg = new Microsoft.Win32.SaveFileDialog
            {
                Title = DesignResources.txtSaveSolution,
                Filter = $"{DesignResources.txtSolutionFiles} |*.Sls;"
            };
            saveFileDlg.ShowDialog();

            // Cancelling the dialog leaves FileName empty, which skips the export.
            if (saveFileDlg.FileName != "")
            {
                try
                {
                    // Ignoring reference loops skips any property that points back to an object
                    // already being serialized, instead of throwing.
                    var serializedSolution = Newtonsoft.Json.JsonConvert.SerializeObject(Solution, Newtonsoft.Json.Formatting.None, new Newtonsoft.Json.JsonSerializerSettings
                    {
                        ReferenceLoopHandling = Newtonsoft.Json.ReferenceLoopHandling.Ignore
                    });

                    StreamWriter writer = new StreamWriter(saveFileDlg.FileName);

                    writer.WriteLine(serializedSolution);
                    writer.Close();
                }
                catch (Exception ex)
                {
                    // Serialization or write failures are logged and shown to the user rather than
                    // propagated.
                    logger.Error(ex, "Error while exporting the solution.\n{0}", ex);
                    dialogService.ShowDialog(DesignResources.msgErrorExportingSolution, true, DesignResources.errorModalTitle, DialogServiceButtons.Ok);
                }
            }
        }
        #endregion
    }
}
