namespace BOSCommon.Drivers.Discovery
{
    /// <summary>
    /// Finds devices of one kind on the network: Connect starts listening, the driver reports each device it
    /// finds through AddResult, and after WaitTime milliseconds DiscoverAsync disconnects and returns them.
    /// </summary>
    public abstract class DiscoveryDriver
    {
        private readonly List<DiscoveryData> mResults = new List<DiscoveryData>();

        public virtual int WaitTime => 5000;

        public abstract void Connect();

        public abstract void Disconnect();

        /// <summary>Adds a found device; one with the same text as an earlier one replaces it.</summary>
        protected void AddResult(DiscoveryData data)
        {
            lock (mResults)
            {
                mResults.RemoveAll(r => r.ToString() == data.ToString());
                mResults.Add(data);
            }
        }

        public async Task<List<DiscoveryData>> DiscoverAsync()
        {
            lock (mResults) mResults.Clear();
            Connect();
            try
            {
                await Task.Delay(WaitTime);
            }
            finally
            {
                Disconnect();
            }
            lock (mResults) return mResults.ToList();
        }
    }

    /// <summary>One discovered device, shown as a row with the given columns.</summary>
    [Serializable]
    public abstract class DiscoveryData
    {
        public abstract List<string> Columns { get; }
        public abstract List<int> Widths { get; }
    }
}
