/*
 * Two controller operating modes, Manual and Automatic, stored as 0 and 1.
 */
namespace lanleLor.CommunicationModel
{
    public enum ControllerMode
    {
        Manual = 0,
        Automatic = 1
    }
}
