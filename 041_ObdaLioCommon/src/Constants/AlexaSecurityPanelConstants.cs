/*
 * Security panel names: armState is a property, and Arm and Disarm are directives.
 */
namespace ObdaLio.Common.Constants
{
    public class AlexaSecurityPanelConstants
    {
        public const string ArmState = "armState";

        public const string Arm = "Arm";

        public const string Disarm = "Disarm";

        /// <summary>
        /// Uppercase, unlike every other value here.
        /// </summary>
        public const string Alarm = "ALARM";
    }
}
