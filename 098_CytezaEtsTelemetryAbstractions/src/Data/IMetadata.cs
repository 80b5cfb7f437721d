namespace Cyteza.Ets.Telemetry.Abstractions.Data
{
    public interface IMetadata
    {
        string Key { get; }

        object ObjectValue { get; }
    }

    public interface IMetadata<out T> : IMetadata
    {
        T Value { get; }
    }
}
