/*
 * Displays help from a Uri and exposes an IHelpUtils instance.
 */
using System;

namespace lanleLor.Base.Interfaces
{
	public interface IHelpDisplayer
	{
		void DisplayHelp(Uri helpUri);
		IHelpUtils HelpUtils { get; }
	}
}
