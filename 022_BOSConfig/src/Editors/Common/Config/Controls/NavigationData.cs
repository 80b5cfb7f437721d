/*
 * Holds the previous and current path strings as an IAction from the undo log namespace.
 */
using BOSCommon.Log.Undo;

namespace BOSConfig.Editors.Common.Config.Controls
{
	public class NavigationData : IAction
	{
		public NavigationData(string prev, string current)
		{
			PreviousPath = prev;
			CurrentPath = current;
		}

		public string PreviousPath { get; set; }

		public string CurrentPath { get; set; }
	}
}
