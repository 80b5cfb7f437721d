/*
 * Drops of lamps onto a group: the lamp moves into the group's list at once, is saved in the
 * gateway with the group's number, and goes back where it came from if the save fails (as the
 * channel view does for the unassigned list).
 */
using System;
using System.Windows;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Infrastructure;
using JaldeMex.Omega.UI.Dali.Resources;

namespace JaldeMex.Omega.UI.Dali.Controls
{
    public partial class DaliGroupView
    {
        private async void DaliDeviceDropZone_Drop(object sender, DragEventArgs e)
        {
            if (!(DataContext is DaliGroupViewModel group)
                || !(e.Data.GetData(DaliDeviceDropZoneSource.DataFormat) is DaliDeviceViewModel daliDevice)
                || daliDevice.IsDropping || daliDevice.Container == group.DevicesConnected)
            {
                return;
            }

            try
            {
                daliDevice.IsDropping = true;
                daliDevice.Container.Remove(daliDevice);
                group.DevicesConnected.Add(daliDevice);

                await daliDevice.Save(group.Id);
                daliDevice.Container = group.DevicesConnected;
            }
            catch (Exception)
            {
                group.DevicesConnected.Remove(daliDevice);
                daliDevice.Container.Add(daliDevice);
                (DIHelper.GetRequiredService<IDialogService>() as IDialogService).ShowDialog(Resources_Panel.errSaving, true, Resources_Panel.errTitleError);
            }
            finally
            {
                daliDevice.IsDropping = false;
            }
        }
    }
}
