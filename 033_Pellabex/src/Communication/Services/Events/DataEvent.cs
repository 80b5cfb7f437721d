/*
 * Immutable wrapper carrying one raw byte array as an event payload.
 */
namespace Pellabex.Communication.Services.Events
{
    public class DataEvent
    {
        public DataEvent(byte[] data)
        {
            Data = data;
        }

        public byte[] Data { get; }
    }
}
