using System;

namespace Cyteza.Ets.Common.Types
{
	/// <summary>
	/// Contains interface object type codes according to 03_07_06-i_ch_1.3-IO-list-v04
	/// when 03_07_06-i_ch_1.1-IO-list-v03 defaults are used.
	/// </summary>
	public static class InterfaceObjectTypes
	{
        /// <summary>
        /// Device Object, specializes System Information Table Object
        /// </summary>
        public static Byte OT_Device
        {
            get { return 0; }
        }
        /// <summary>
        /// Address table object
        /// </summary>
        public static Byte OT_Addresstable
        {
            get { return 1; }
        }
        /// <summary>
        /// Association table object
        /// </summary>
        public static Byte OT_Associationtable
        {
            get { return 2; }
        }
        /// <summary>
        /// Application program object
        /// </summary>
        public static Byte OT_Applicationprogram
        {
            get { return 3; }
        }
        /// <summary>
        /// Interface program object
        /// </summary>
        public static Byte OT_Interfaceprogram
        {
            get { return 4; }
        }
        /// <summary>
        /// CYTEZA object association table object
        /// </summary>
        public static Byte OT_CytezaObjectAssociationtable
        {
            get { return 5; }
        }
        /// <summary>
        /// Router object
        /// </summary>
        public static Byte OT_RouterObject
        {
            get { return 6; }
        }
        /// <summary>
        /// LTE address (point-to-point) routing table object
        /// </summary>
        public static Byte OT_LTE_AddressRoutingTableObject
        {
            get { return 7; }
        }
        /// <summary>
        /// cEMI server object
        /// </summary>
        public static Byte OT_cEMI_Server
        {
            get { return 8; }
        }
        /// <summary>
        /// Group object table object
        /// </summary>
        public static Byte OT_GroupObjectTable
        {
            get { return 9; }
        }
        /// <summary>
        /// Polling Master (point-to-multi-point) object
        /// </summary>
        public static Byte OT_PollingMaster
        {
            get { return 10; }
        }
        /// <summary>
        /// KNXnet/IP Parameter Object
        /// </summary>
        public static Byte OT_KNXnetIP_Parameter
        {
            get { return 11; }
        }
        /// <summary>
        /// File Server Object
        /// </summary>
        public static Byte OT_FileServer
        {
            get { return 13; }
        }
		// There are object types defined for future use; that is why the numbers between
		// are jumped. Namely, 0Fh-2Fh will be used for new standard interface object 
		// types and 30h-7FFh are to be reserved. 800h-FFFFh is used for vendor specific 
		// interface object types.
	}
}
