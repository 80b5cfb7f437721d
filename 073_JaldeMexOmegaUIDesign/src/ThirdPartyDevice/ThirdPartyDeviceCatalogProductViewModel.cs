/*
 * Catalog entry view model for a third-party wall device that gives the design view a delete
 * command and a create-from command. The constructor fills the display fields from the catalog
 * product and keeps the original product for both commands. Delete checks the projects first, asks
 * for confirmation and removes the device from the third-party catalog. It then reloads the shared
 * catalog and refreshes the parent DesignViewModel. Create-from only publishes an event. The
 * configuration and dialog services are resolved through DIHelper when each instance is created.
 */
using Welsaria.Omega.Core.Library.Catalog;
using JaldeMex.Omega.Common.Controls.Catalog;
using System.Windows.Input;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Services;
using JaldeMex.Omega.Services.ProjectManagement;
using System.Windows;
using JaldeMex.Omega.Services.Events;
using JaldeMex.Omega.Configuration;
using AppSettings = JaldeMex.Omega.Services.AppSettings;

namespace JaldeMex.Omega.UI.Design.ThirdPartyDevice
{
    /// <summary>
    /// This class is used to handle the catalog product.
    /// </summary>
    public class ThirdPartyDeviceCatalogProductViewModel
        : CatalogProductViewModel
    {
        readonly CatalogProduct product;
        private IConfigSettings configSettings = DIHelper.GetRequiredService<IConfigSettings>() as IConfigSettings;
        private IDialogService dialogService = DIHelper.GetRequiredService<IDialogService>() as IDialogService;

        /// <summary>
        /// The parent view model decides whether the tool buttons are enabled and is refreshed
        /// after a successful delete.
        /// </summary>
        public DesignViewModel DesignViewModel { get; set; }
        /// <summary>
        /// Initializes a new instance of the <see cref="ThirdPartyDeviceCatalogProductViewModel" /> class.
        /// </summary>
        /// <param name="product">The product.</param>
        public ThirdPartyDeviceCatalogProductViewModel(CatalogProduct product, DesignViewModel parent)
        {
            this.DesignViewModel = parent;

            // The original product is used later, for example when the user performs an add to project
            this.product = product;

            // Override the base product (from CatalogProductViewModel)
            DeviceModel = product;

            this.Label = LocalizationManager.Label(product);
            this.Model = product.Model;
            this.SmallLabel = LocalizationManager.ShortLabel(product);
            this.IconMediumSource = productImageHelper.LoadIcon(product.Icon.ImageMedium, false);
            this.IconDisplaySize = productImageHelper.CatalogIconDisplaySize;
            this.IsThirdPartyDevice = true;

            // A get-only auto-property can be assigned only in a constructor, so IsIntegrator
            // stays fixed for the lifetime of the item.
            this.IsIntegrator = this.configSettings.IsIntegratorVersion;
        }

        public override bool IsIntegrator { get; }
        /// <summary>
        /// False when there is no parent or when the parent is in any mode other than ECMode.
        /// </summary>
        public override bool ThirdPartyToolButtonsEnabled { get { return this.DesignViewModel != null && this.DesignViewModel.ApplicationMode == ApplicationMode.ECMode; } }

        #region Delete a Solution

        /// <summary>
        /// The delete command.
        /// </summary>
        private ICommand deleteDeviceCommand;

        /// <summary>
        /// Gets the delete command.
        /// </summary>
        public ICommand DeleteSolutionCommand
        {
            get
            {
                // Created on first access and then reused, so bindings always get the same command
                // instance.
                return this.deleteDeviceCommand ?? (this.deleteDeviceCommand = new DelegateCommand(this.DeleteDeviceExecute));
            }
        }

        /// <summary>
        /// The command execution.
        /// </summary>
        private void DeleteDeviceExecute()
        {
            // The wait cursor covers only the project lookup and is cleared before any dialog
            // opens.
            Mouse.OverrideCursor = Cursors.Wait;
            bool isUsedInProject = ProjectManagerService.IsThirdPartyDeviceInProjects(product.ProductId);
            Mouse.OverrideCursor = null;
            // A device used by any project is never deleted; the user only sees an error.
            if (isUsedInProject)
            {
                dialogService.ShowDialog(Resources.Resources_Design.txtErrorThirdPartyDeviceUsedInProject, true, Resources.Resources_Design.errorModalTitle, DialogServiceButtons.OK, DialogServiceIcon.Error);
                return;
            }
            else
            {
                // Only an explicit No cancels, and any other dialog result goes on to the
                // deletion.
                if (dialogService.ShowDialog(Resources.Resources_Design.deleteThirdPartyDevice, true, Resources.Resources_Design.titleDeleteElement, DialogServiceButtons.YesNo, DialogServiceIcon.Question) == UserInputResult.No)
                {
                    return;
                }
                //Delete the device from the third party catalog
                bool isSuccess = AppSettings.ThirdPartyCatalog.DeleteThirdPartyDevice(product.ProductId);
                if (isSuccess)
                {
                    // Runs only after a successful delete: the shared catalog is reloaded first,
                    // then the parent's third-party device catalog is updated.
                    AppSettings.CatalogHelper.ReloadCatalog();
                    DesignViewModel.UpdateThirdPartyDeviceCatalog();
                }
                else
                {
                    //Display error on modal
                    dialogService.ShowDialog(Resources.Resources_Design.txtErrorThirdPartyDeviceDelete, true, Resources.Resources_Design.errorModalTitle, DialogServiceButtons.OK, DialogServiceIcon.Error);
                }
            }
        }
        #endregion

        #region Edit Solution
        /// <summary>
        /// The create from command.
        /// </summary>
        private ICommand createFromCommand;

        /// <summary>
        /// Gets the create from command.
        /// </summary>
        public ICommand CreateFromCommand
        {
            get
            {
                return this.createFromCommand ?? (this.createFromCommand = new DelegateCommand(this.CreateFromExecute));
            }
        }

        /// <summary>
        /// Publishes the stored product on the shared EventAggregator, so this view model holds no
        /// reference to whatever handles the message.
        /// </summary>
        private void CreateFromExecute() => EventAggregator.Instance.Publish(new OpenThirdPartyDeviceToolEventMessage { Product = product });
        #endregion
    }
}
