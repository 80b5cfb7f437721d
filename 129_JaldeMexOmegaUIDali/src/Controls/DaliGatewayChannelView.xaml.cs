/*
 * Handles drops of lamps onto a gateway channel's unassigned list. The dragged view model is moved
 * into DevicesToConnect at once, saved with no group, and moved back if the save fails.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using NLog;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Infrastructure;
using JaldeMex.Omega.UI.Dali.Resources;

namespace JaldeMex.Omega.UI.Dali.Controls
{
    /// <summary>
    /// Interaction logic for DaliGatewayChannelView.xaml
    /// </summary>
    public partial class DaliGatewayChannelView : UserControl
    {
        private readonly Logger logger = LogManager.GetCurrentClassLogger();
        private IDialogService dialogService;

        public DaliGatewayChannelView()
        {
            this.dialogService = DIHelper.GetRequiredService<IDialogService>() as IDialogService;
            this.InitializeComponent();
        }

        private async void DaliDeviceDropZone_Drop(object sender, DragEventArgs e)
        {
            if (!(DataContext is DaliGatewayChannelViewModel daliGatewayChannelViewModel))
            {
                return;
            }

            if (!(e.Data is DataObject data))
            {
                return;
            }

            // Drag data is read under the "DaliDevice" format, and any other payload is ignored.
            var objData = data.GetData("DaliDevice");

            if (!(objData is DaliDeviceViewModel daliDevice))
            {
                return;
            }

            // Ignores a device whose save is still running or that is already in this list.
            if (daliDevice.IsDropping || daliDevice.Container == daliGatewayChannelViewModel.DevicesToConnect)
            {
                return;
            }

            try
            {
                daliDevice.IsDropping = true;

                daliDevice.Container.Remove(daliDevice);
                daliGatewayChannelViewModel.DevicesToConnect.Add(daliDevice);

                await daliDevice.Save(null);
                // Container is updated only after a successful save, so on failure it still names
                // the source list that the catch block restores the device into.
                daliDevice.Container = daliGatewayChannelViewModel.DevicesToConnect;
            }
            catch (Exception ex)
            {
                logger.Error(ex);

                daliGatewayChannelViewModel.DevicesToConnect.Remove(daliDevice);
                daliDevice.Container.Add(daliDevice);

                dialogService.ShowDialog(Resources_Panel.errSaving, true, Resources_Panel.errTitleError);
            }
            finally
            {
                daliDevice.IsDropping = false;
            }
        }
    }
}
