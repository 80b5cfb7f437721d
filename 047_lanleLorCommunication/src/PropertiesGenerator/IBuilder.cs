namespace lanleLor.Communication.PropertiesGenerator
{
    /// <summary>
    /// Builds device operations through the fluent IChainable calls.
    /// </summary>
    public interface IBuilder : IChainable
    {
    }
}
