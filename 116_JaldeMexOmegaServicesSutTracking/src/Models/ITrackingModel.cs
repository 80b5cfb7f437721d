/*
 * Marks the models that the tracking service sends to the tracking rig.
 */
namespace JaldeMex.Omega.Services.SutTracking.Models
{
    public interface ITrackingModel
    {
    }
}
