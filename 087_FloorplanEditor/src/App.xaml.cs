using System.Windows;

namespace FloorplanEditor
{
    /// <summary>
    /// Started by the configurator as: FloorplanEditor.exe "floorplan.xml" "project.hs3" "qcproject.xml" "lang".
    /// </summary>
    public partial class App : Application
    {
        public static string FloorplanFile { get; set; }
        public static string HS3File { get; set; }
        public static string ProjectFile { get; set; }
        public static string LanguageCode { get; set; }

        protected override void OnStartup(StartupEventArgs e)
        {
            string[] args = e.Args;
            FloorplanFile = args.Length > 0 ? args[0] : null;
            HS3File = args.Length > 1 ? args[1] : null;
            ProjectFile = args.Length > 2 ? args[2] : null;
            LanguageCode = args.Length > 3 ? args[3] : null;
            base.OnStartup(e);
        }
    }
}
