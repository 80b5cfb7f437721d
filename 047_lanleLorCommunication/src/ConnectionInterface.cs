using lanleLor.Base;
using lanleLor.Base.Interfaces;

namespace lanleLor.Communication
{
    /// <summary>
    /// A USB or IP interface found by the connections scanner.
    /// </summary>
    public class ConnectionInterface : IConnectionInterface
    {
        public ushort Port { get; set; }
        public string Name { get; set; }
        public string Address { get; set; }
        public int Index { get; set; }
        public ConnectionType Type { get; set; }
        public bool SecureModeEnabled { get; set; }

        public string ConnectionString => Type == ConnectionType.Ip ? $"{Address}:{Port}" : $"USB{Index} {Name}";

        public override string ToString() => ConnectionString;
    }
}
