using System;
using System.Windows.Forms;

namespace DimmerLoadTester
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new DimmerLoadTester());
        }
    }
}
