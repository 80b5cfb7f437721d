/*
 * Session control codes. NoOperation equals StopClientSession (0), and RevokeClientSession equals
 * RevokeClientAdjustments (2).
 */
namespace Pellabex.Communication
{
    public enum ClientSessionControl
    {
        StopClientSession = 0,
        StartClientSession = 1,
        RevokeClientAdjustments = 2,
        NoOperation = StopClientSession,
        RevokeClientSession = RevokeClientAdjustments,
    }
}
