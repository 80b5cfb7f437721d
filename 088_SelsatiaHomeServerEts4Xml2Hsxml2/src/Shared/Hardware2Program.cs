namespace Selsatia.HomeServer.Ets4Xml2Hsxml2.Shared
{
    public struct Hardware2Program
    {
        /// <summary>
        /// Only needed for in a list
        /// </summary>
        internal readonly ushort ManufacturerCytezaId;
        /// <summary>
        /// Only needed for identification in hsxml
        /// </summary>
        internal readonly string ManufacturerName;
        /// <summary>
        /// Only needed for identification in hsxml
        /// </summary>       
        internal readonly ushort AppPrgVersion;
        /// <summary>
        /// Only needed for in a list
        /// </summary>
        internal readonly string AppPrgName;
        /// <summary>
        /// Might be useful in hsxml; on the other had side it is redundant...
        /// </summary>
        internal readonly ushort AppPrgDeviceType;
        /// <summary>
        /// Only needed for in a list
        /// </summary>
        internal readonly bool HasProgram;
        
        internal Hardware2Program(ushort manufacturerCytezaId, string manufacturerName, ushort appPrgVersion, 
            string appPrgName, ushort appPrgDeviceType, bool hasProgram)
        {
            ManufacturerCytezaId = manufacturerCytezaId;
            ManufacturerName = manufacturerName;
            AppPrgVersion = appPrgVersion;
            AppPrgName = appPrgName;
            AppPrgDeviceType = appPrgDeviceType;
            HasProgram = hasProgram;
        }
    }
}
