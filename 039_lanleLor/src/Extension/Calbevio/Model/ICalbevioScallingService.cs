/*
 * Scaling service with an added conversion of a raw memory value by source.
 */
using lanleLor.AnalogDevice.Interfaces;

namespace Extension.Calbevio.Model
{
    public interface ICalbevioScallingService : IScallingService
    {
        object ScaleMemoryValue(int source, object value);
    }
}
