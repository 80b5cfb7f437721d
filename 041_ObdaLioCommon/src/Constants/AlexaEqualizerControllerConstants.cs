/*
 * Names used by the equalizer controller. Lowercase entries are property names and capitalized
 * entries are directive names.
 */
namespace ObdaLio.Common.Constants
{
    public class AlexaEqualizerControllerConstants
    {
        public const string Bands = "bands";
        public const string Modes = "modes";
        public const string SetBands = "SetBands";
        public const string AdjustBands = "AdjustBands";
        public const string ResetBands = "ResetBands";
        public const string SetMode = "SetMode";
        /// <summary>
        /// Singular, distinct from the plural "modes".
        /// </summary>
        public const string Mode = "mode";
    }
}
