namespace UICommon.Common
{
    /// <summary>Base of the full-window panels of the client programs (connection, settings, about).</summary>
    public class CMFormFullScreen : UserControl
    {
        public CMFormFullScreen()
        {
            DoubleBuffered = true;
        }

        /// <summary>Sets the common look: window background, panels filling the host.</summary>
        public void InitCMForm()
        {
            BackColor = SystemColors.Window;
            Dock = DockStyle.Fill;
        }
    }
}
