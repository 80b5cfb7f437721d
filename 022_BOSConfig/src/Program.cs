using System;
using System.Windows.Forms;

namespace BOSConfig
{
    #region class Program

    /// <summary>
    /// The entry-point for the application.
    /// </summary>
    internal class Program
    {
        #region Private methods

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
		[STAThread]
        private static void Main(params string[] args)
        {            
			Application.EnableVisualStyles();
			
			Application.DoEvents();
			
			Application.Run(new MainForm(args));
		}

        #endregion
    }

    #endregion
}
