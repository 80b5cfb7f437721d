/*
 * Describes one connection endpoint by name, address, port, index, type and connection string.
 */
namespace lanleLor.Base.Interfaces
{
	public interface IConnectionInterface
	{
		ushort Port { get; }
		string Name { get; }
		string Address { get; }
		int Index { get; }

		ConnectionType Type { get; }

		string ConnectionString { get; }
	}
}
