/*
 * Occupancy action codes; OccupancyAction formats the same numbers 1 and 2 as text.
 */
namespace JaldeMex.Omega.Zigbee.Devices.Models
{
    public enum MotionSensorDimmerActions
    {
        MotionSwitch = 1,
        MotionDimmer = 2
    }
}
