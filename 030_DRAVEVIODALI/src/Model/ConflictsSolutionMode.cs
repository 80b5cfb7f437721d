/*
 * Which side wins on conflict: gateway values (0) or device values (1).
 */
namespace DRAVEVIO.DALI.Model
{
    public enum ConflictsSolutionMode : int    
    {
        AcceptGatewayValues = 0,

        AcceptDeviceValues = 1
    }
}
