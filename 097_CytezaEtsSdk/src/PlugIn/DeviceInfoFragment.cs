using System.Collections.Generic;

namespace Cyteza.Ets.Sdk.PlugIn
{
    /// <summary>
    /// Device information that a plug-in adds to the device info of the engineering program: entries
    /// (label and value) and sections that group entries under a label.
    /// </summary>
    public sealed class DeviceInfoFragment
    {
        private readonly List<InfoItem> _infoItems = new List<InfoItem>();

        public IList<InfoItem> InfoItems
        {
            get { return _infoItems; }
        }

        public abstract class InfoItem
        {
            protected InfoItem(string label)
            {
                Label = label;
            }

            public string Label { get; private set; }
        }

        public sealed class InfoEntry : InfoItem
        {
            public InfoEntry(string label, string value) : base(label)
            {
                Value = value;
            }

            public string Value { get; private set; }
        }

        public sealed class InfoSection : InfoItem
        {
            private readonly List<InfoEntry> _entries = new List<InfoEntry>();

            public InfoSection(string label) : base(label)
            {
            }

            public IEnumerable<InfoEntry> Entries
            {
                get { return _entries; }
            }

            public void AddEntry(string label, string value)
            {
                _entries.Add(new InfoEntry(label, value));
            }
        }
    }
}
