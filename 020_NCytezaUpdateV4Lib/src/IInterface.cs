/*
 * Describes an interface connection, USB or IP, through read-only string properties for name,
 * individual address, serial number and connection string.
 */
namespace NCytezaUpdateV4Lib
{
    public enum SInterfaceType
    {
        Usb,
        Ip
    }

    public interface IInterface
    {
        #region Variables And Properties
        SInterfaceType mType { get; }

        string mzType { get; }

        string mzName { get; }

        string mzIndividualAddress { get; }

        string mzSerialNumber { get; }

        string mzConnectionString { get; }
        #endregion Variables And Properties 
    }
}
