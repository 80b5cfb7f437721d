using System.ComponentModel;

namespace DRAVEVIO.DALI.Model
{
    public enum EmergencyTestType
    {
        /// <summary>
        /// Command the ongoing test to be stopped.
        /// </summary>
        [Description("Stop")]
        Stop,

        /// <summary>
        /// Test that all aspects of the self-contained emergency control DALI device are operational. (flicker test).
        /// </summary>
        [Description("FunctionTest")]
        FunctionalTest,

        /// <summary>
        /// Test that all aspects of the self-contained emergency control DALI device are operational and that the rechargeable energy source has sufficient capacity to provide emergency mode for the partial rated duration time. (partial duration test).
        /// </summary>
        [Description("PartialDurationTest")]
        PartialEnduranceTest,

        /// <summary>
        /// Test that all aspects of the self-contained emergency control DALI device are operational and that the rechargeable energy source has sufficient capacity to provide emergency mode for the full rated duration time. (duration test is applicable for both, maintained and non-maintained devices).
        /// </summary>
        [Description("DurationTest")]
        EnduranceTest,

        /// <summary>
        /// Test the charging status of the energy source (rechargeable battery).
        /// </summary>
        [Description("BatteryTest")]
        BatteryRequest
    }
}
