/*
 * Hides the tab headers at run time and ignores Ctrl+Tab, so pages change only from code.
 */
using System;
using System.Windows.Forms;

namespace BOSConfig.Editors.Common.Config.Controls
{
	public class TabControlWizard : TabControl
	{
		private enum TCM
		{
			TCM_FIRST = 0x1300,
			TCM_ADJUSTRECT = TCM_FIRST + 40,
		}

		protected override void WndProc(ref Message m)
		{
			// Answering the adjust-rect message without the base handler leaves the page area
			// covering the whole control; in the designer, headers stay visible.
			if (m.Msg == (int)TCM.TCM_ADJUSTRECT && !DesignMode)
			{
				m.Result = new IntPtr(1);
				return;
			}

			base.WndProc(ref m);
		}
		protected override void OnKeyDown(KeyEventArgs ke)
		{
			if ( ke.Control && ke.KeyCode == Keys.Tab )
				return;

			base.OnKeyDown(ke);
		}
	}
}
