/*
 * Fills the solutions catalog from the saved .Sls files and keeps each entry's ghost size matched
 * to the design view's zoom. InitializeProducts rebuilds the entries from disk. Every path that
 * reloads them, such as an import or the parent's SolutionsUpdated event, calls SetZoom
 * afterwards, because fresh entries start sized for zoom 1. The parent DesignViewModel is kept so
 * entries can check the application mode.
 */
using Microsoft.Win32;
using Newtonsoft.Json;
using NLog;
using Welsaria.Omega.Core.Model;
using JaldeMex.Omega.Common.Controls.Catalog;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Configuration;
using JaldeMex.Omega.UI.Design.Catalog.CatalogFilter;
using DesignResources = JaldeMex.Omega.UI.Design.Resources.Resources_Design;

using System;
using System.Linq;
using System.Windows.Input;

namespace JaldeMex.Omega.UI.Design.Solution
{
    /// <summary>
    /// View model for the solution catalog
    /// </summary>
    public class SolutionCatalogViewModel : CatalogViewModel
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        private IDialogService dialogService;

        /// <summary>
        /// Entries read its ApplicationMode to enable their buttons; a null value disables them.
        /// </summary>
        public DesignViewModel DesignViewModel { get; set; }

        /// <summary>
        /// Gets the import solution command
        /// Opens a file browser to select a .Sls file, imports the solution
        /// and refreshes the catalog
        /// </summary>
        public ICommand ImportSolution
        {
            get { return importSolution ?? (importSolution = new DelegateCommand(ImportSolutionExecute)); }
        }
        private ICommand importSolution;
        /// <summary>
        /// The last zoom passed to SetZoom, reapplied after every reload.
        /// </summary>
        private double zoom = 1d;

        /// <summary>
        /// Opens a file browser and imports a .Sls file from it
        /// </summary>
        private void ImportSolutionExecute()
        { 
            // Lets the user pick a .Sls file, loads it through JSONfileHelper, then rebuilds the
            // catalog and reapplies the zoom; any failure is logged and shown in an error dialog.
            try
            {
                var openFileDlg = new OpenFileDialog
                {
                    Title = DesignResources.txtImportASolution,
                    Filter = $"{DesignResources.txtSolutionFiles} |*.Sls;"
                };
                openFileDlg.ShowDialog();

                // An empty FileName means the dialog was cancelled.
                if (openFileDlg.FileName != "")
                {
                    var jsonFileHelper = new JSONfileHelper();

                    jsonFileHelper.LoadSolutionFromFile(openFileDlg.FileName);

                    InitializeProducts();

                    // Must follow InitializeProducts, since SetZoom walks the AllProducts list
                    // that the reload replaces.
                    SetZoom(zoom);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex, "Error while importing solution.\n{0}", ex);

                dialogService.ShowDialog(DesignResources.msgErrorImportingSolution, true, DesignResources.errorModalTitle, DialogServiceButtons.Ok);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SolutionCatalogViewModel"/> class
        /// </summary>
        /// <param name="installation">The installation.</param>
        /// <param name="parent">The design view model owning the catalog.</param>
        /// <param name="zoom">Value of device zoom in design view</param>
        public SolutionCatalogViewModel(Installation installation, DesignViewModel parent, double zoom)
            : base(installation)
        {
            dialogService = DIHelper.GetRequiredService<IDialogService>() as IDialogService;

            this.DesignViewModel = parent;

            // Subscribing here makes every SolutionsUpdated event from the parent reload the
            // catalog.
            parent.SolutionsUpdated += OnSolutionsUpdated;

            // Stores the zoom for later reloads and resizes whatever entries AllProducts already
            // holds.
            SetZoom(zoom);
        }

        /// <summary>
        /// Refresh the solution catalog if a solution is added, deleted or edited
        /// </summary>
        private void OnSolutionsUpdated(Object sender, EventArgs e)
        {
            InitializeProducts();

            SetZoom(zoom);
        }

        /// <summary>
        /// Finds all *.Sls files in the SolutionFiles directory and populates products
        /// Refreshes items in the catalog after modifying it
        /// </summary>
        public override void InitializeProducts()
        {
            // Products is emptied first so entries are never duplicated across reloads.
            Products.Clear();

            var jsonFileHelper = new JSONfileHelper();

            var solutions = jsonFileHelper.LoadSolutionsFromDirectory();

            // When loading returns null, Products stays empty while AllProducts keeps its earlier
            // list, and the filters still run.
            if (solutions != null)
            {
                foreach (var solution in solutions)
                {
                    var productToAdd = new SolutionCatalogProductViewModel(solution, this);

                    Products.Add(productToAdd);
                }
                // AllProducts keeps a copy of the unfiltered entries, which SetZoom walks.
                AllProducts = Products.ToList();
            }
            // Filters are applied after the rebuild so they act on the new entries.
            ApplyFilters();
        }

        /// <summary>
        /// Sets the solutions' ghost rectangle dimensions after the solutions are initialized
        /// and events are set
        /// </summary>
        /// <param name="value">Value of device zoom in design view</param>
        public void SetZoom(double value)
        {
            zoom = value;

            // The cast holds because InitializeProducts adds only SolutionCatalogProductViewModel
            // entries.
            foreach (var product in AllProducts)
            {
                ((SolutionCatalogProductViewModel)product).ComputeGhostSize(value);
            }
        }

        /// <summary>
        /// Uses the solution-specific combo and checkbox filters from CatalogFilterHelper.
        /// </summary>
        protected override void InitializeFilters()
        {
            ComboFilters = CatalogFilterHelper.GetCatalogSolutionComboFilters();
            CheckboxFilters = CatalogFilterHelper.GetCatalogSolutionCheckboxFilters();
        }
    }
}
