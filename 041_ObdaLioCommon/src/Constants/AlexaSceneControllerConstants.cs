/*
 * Scene controller names, both capitalized: Activate and ActivationStarted.
 */
namespace ObdaLio.Common.Constants
{
    public class AlexaSceneControllerConstants
    {
        public const string Activate = "Activate";
        public const string ActivationStarted = "ActivationStarted";
    }
}
