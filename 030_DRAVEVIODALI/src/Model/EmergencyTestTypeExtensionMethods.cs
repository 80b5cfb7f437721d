namespace DRAVEVIO.DALI.Model {

    /// <summary>
    /// Static class implementing methods applicable to EmergencyTestType
    /// </summary>
    public static class EmergencyTestTypeExtensionMethods
    {
        /// <summary>
        /// Determines whether the EmergencyTestType is battery related.
        /// All test types except the FunctionTest are considered to be battery related.
        /// </summary>
        /// <param name="emergencyTestType">The emergency test type to consider</param>
        /// <returns>Whether the EmergencyTestType is battery related or not</returns>
        public static bool IsBatteryRelated(this EmergencyTestType emergencyTestType)
        {
            return emergencyTestType == EmergencyTestType.PartialEnduranceTest ||
                   emergencyTestType == EmergencyTestType.EnduranceTest ||
                   emergencyTestType == EmergencyTestType.BatteryRequest;
        }
    }
}
