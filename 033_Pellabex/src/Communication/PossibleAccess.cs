namespace Pellabex.Communication
{
    /// <summary>
    /// Represents what kind of access to the device we can obtain. BPA 500 7.1.3.1 Page 380
    /// </summary>
    public enum PossibleAccess
    {
        NoAccess = 0x00,
        ReadAccess = 0x01,
        ReadWriteAccess = 0x02
    }
}
