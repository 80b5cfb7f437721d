/*
 * Contract exposing separate get-only dynamic objects for reading and writing.
 */
namespace lanleLor.Base.Interfaces
{
    public interface IData
    {
        dynamic Read { get; }
        dynamic Write { get; }
    }
}
