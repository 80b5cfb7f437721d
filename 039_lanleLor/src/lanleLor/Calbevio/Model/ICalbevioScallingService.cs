/*
 * Adds memory-value scaling, keyed by an int source, to the base scaling service.
 */
using lanleLor.AnalogDevice.Interfaces;

namespace lanleLor.Calbevio.Model
{
    public interface ICalbevioScallingService : IScallingService
    {
        object ScaleMemoryValue(int source, object value);
    }
}
