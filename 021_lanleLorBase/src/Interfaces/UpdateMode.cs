/*
 * Three modes, Update, CurrentVersion and New, numbered 0 to 2 by default.
 */
namespace lanleLor.Base.Interfaces
{
	public enum UpdateMode
	{
		Update,
		CurrentVersion,
		New
	}
}
