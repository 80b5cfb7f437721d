/*
 * Only declares members; storage of the two flags and what Reset restores belong to
 * implementations.
 */
namespace PrilaTia.Common.Interfaces
{
    public interface IShowDialogAgainService
    {
        bool RemoteMaintenanceInterfaceEnabledMessageBox { get; set; }

        bool RemoteMaintenanceQuickStartGuide { get; set; }

        bool CanReset();

        void Reset();
    }
}
