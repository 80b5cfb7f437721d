namespace lanleLor.AnalogDevice.EventArgs
{
    /// <summary>Event data carrying one value.</summary>
    public class EventArgs<T> : System.EventArgs
    {
        public EventArgs(T data)
        {
            Data = data;
        }

        public T Data { get; }
    }
}
