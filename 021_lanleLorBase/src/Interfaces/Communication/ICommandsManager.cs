/*
 * Declares one operation that executes a command named by a string argument.
 */
namespace lanleLor.Base.Interfaces.Communication
{
	public interface ICommandsManager
	{
		void Execute(string property);
	}
}
