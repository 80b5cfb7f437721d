namespace Dravevio.DiscoveryLibrary.Cyteza
{
    public enum TypeCode : byte
    {
        ///<summary>
        /// Invalid type code
        ///</summary>
        Invalid = 0,

        /// <summary>
        /// select device by programming mode
        /// </summary>
        SelectByProgrammingMode = 1,

        /// <summary>
        /// select device by MAC-Adresse
        /// </summary>
        SelectByMacAddress = 2,

        /// <summary>
        /// select device that supports a service
        /// </summary>
        SelectByServiceSrp = 3,

        /// <summary>
        /// request DIB´s
        /// </summary>
        RequestDibs = 4
    }
}
