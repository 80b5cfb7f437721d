/*
 * Mode the IP view runs in; Discovery is the default.
 */
namespace lanleLor.Ip {
	public enum IpViewMode {
		Discovery,
		Update,
		Unicast
	}
}
