namespace BOSCommon.Helpers.Hardware
{
    /// <summary>
    /// The maker's technical support access to this controller. Activating it tells the server (which opens or
    /// closes the support connection) through TechnicalSupportChanged.
    /// </summary>
    public static class RemoteSupport
    {
        public static bool TechnicalSupportActive { get; private set; }

        public static event Action<bool> TechnicalSupportChanged;

        public static void ActivateTechnicalSupport(bool activate)
        {
            TechnicalSupportActive = activate;
            TechnicalSupportChanged?.Invoke(activate);
        }
    }
}
