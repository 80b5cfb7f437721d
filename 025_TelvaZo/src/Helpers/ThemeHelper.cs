/*
 * Converts a theme node tree into ThemeNodeHostWeb data for one user and language. GetTheme fills
 * the given object from its node, then recurses into each child that passes the user filter.
 * GetPanel builds the translated panel, and only a MainNode uses it.
 */
using BOSCommon.Interfaces;
using BOSCommon.Node.Common;
using TelvaZo.Nodes;
using TelvaZo.Data;
using BOSCommon.Helpers;
using BOSCommon.Data;
using BOSCommon.Node.Object;
using System.Globalization;
using BOSCommon.Drawing;
using TelvaZo.Controls;
using BOSCommon.NameSpace;
using BOSCommon.Helpers.Namespace;

namespace TelvaZo.Helpers
{
	public static class ThemeHelper
	{
		/// <summary>
		/// Returns the same themeData instance it was given. Panel text is translated first; menu
		/// and start-program nodes then replace it with their translated node name. Only a MainNode
		/// gets its ThemeObject built as a panel.
		/// </summary>
		public static ThemeNodeHostWeb GetTheme(NodeHost themeHost, ThemeNodeHostWeb themeData, CultureInfo language, string userPath, UserType userType)
		{
			themeData.Path = themeHost.Path;
			themeData.NodeObjectType = themeHost.NodeObjectType;

			if (themeHost.NodeObject is IThemePanel tp)
			{
				themeData.Image = tp.Image;
				themeData.Text = themeHost.GetTranslation(tp.Text, language);
			}

			if (themeHost.NodeObject is MainNode)
			{
				themeData.ThemeObject = GetPanel(themeHost, language);
			}
			else
			if (themeHost.NodeObject is PanelNode pntd)
			{
				themeData.Hidden = pntd.Hidden;
				themeData.Admin = pntd.Admin;
			}
			else if (themeHost.NodeObject is MenuNode mnntd)
			{
				themeData.Text = themeHost.GetTranslation(themeHost.Name, language);
				themeData.Image = mnntd.Image;
			}
			else if (themeHost.NodeObject is Nodes.StartProgram spntd)
			{
				themeData.Text = themeHost.GetTranslation(themeHost.Name, language);
				themeData.Image = spntd.Image;
				themeData.ThemeObject = themeHost.NodeObject;
			}

			var nodes = themeHost.GetNodes();
			foreach (NodeHost cth in nodes)
			{
				ThemeNodeHostWeb cthd = new ThemeNodeHostWeb();
				// A panel or menu child rejected by HasUser is skipped together with its whole
				// subtree. Every other kind of child node is always included.
				if (cth.NodeObject is PanelNode cpn)
				{
					if (cpn.HasUser(userPath, userType))
					{
						GetTheme(cth, cthd, language, userPath, userType);
						themeData.Nodes.Add(cthd);
					}
				}
				else if (cth.NodeObject is MenuNode cmn)
				{
					if (cmn.HasUser(userPath, userType))
					{
						GetTheme(cth, cthd, language, userPath, userType);
						themeData.Nodes.Add(cthd);
					}
				}
				else
				{
					GetTheme(cth, cthd, language, userPath, userType);
					themeData.Nodes.Add(cthd);
				}
			}

			return themeData;
		}

		/// <summary>
		/// The node object must be a PanelBase, or the cast throws InvalidCastException. Templates
		/// are updated on the built panel before it is returned.
		/// </summary>
		public static IThemePanel GetPanel(NodeHost themeHost, CultureInfo language)
		{
			PanelBase p = ((PanelBase)themeHost.NodeObject).GetPanel(language);
			p.UpdateTemplates();
			return p;
		}
	}
}
