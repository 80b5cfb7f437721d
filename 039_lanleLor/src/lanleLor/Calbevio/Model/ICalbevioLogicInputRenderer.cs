using lanleLor.AnalogDevice.Interfaces;

namespace lanleLor.Calbevio.Model
{
    /// <summary>The weather station's texts for the inputs of its logic gates.</summary>
    public interface ICalbevioLogicInputRenderer : ILogicInputRenderer
    {
    }
}
