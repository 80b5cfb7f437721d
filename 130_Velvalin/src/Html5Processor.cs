/*
 * Generates HTML5 client data by running an external converter found beside the program's own
 * executable, then registers the resulting archive as an output file. If the converter is absent,
 * nothing happens. A non-zero exit code or any exception is logged as fatal, which also sets the
 * project status to Errors.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace Velvalin
{
    public static class Html5Processor
    {
        private const string executable = "project2html.exe";
        private const string artefact = "device_independet.zip";

        //
        // Methods
        //
        public static void Run()
        {
            // The converter is resolved from the directory of the first command-line element, so
            // it is looked up beside the program rather than in the working directory.
            string fileName = Path.Combine(Path.GetDirectoryName(Environment.GetCommandLineArgs()[0]), executable);
            if (File.Exists(fileName))
            {
                try
                {
                    string f = Path.Combine(Program.ClientPath, "design_0");
                    string h = Path.Combine(Path.Combine(Program.HSUpload, "client"), "design_0");
                    using (Process p = new Process())
                    {
                        p.StartInfo.FileName = fileName;
                        // The first quoted argument is both design_0 folders joined by ';' and the
                        // second is the upload folder, giving "<f>;<h>" "<h>".
                        p.StartInfo.Arguments = "\"" + f + ";" + h + "\" \"" + h + "\"";
                        p.StartInfo.WorkingDirectory = Path.GetTempPath();

                        p.Start();
                        try
                        {
                            // Setting the priority throws InvalidOperationException once the
                            // process has already exited, and that exception is ignored.
                            p.PriorityClass = ProcessPriorityClass.AboveNormal;
                        }
                        catch (InvalidOperationException)
                        {
                        }
                        p.WaitForExit();
                        // The archive is registered after the wait but before the exit code is
                        // checked, so it is listed even when the converter fails.
                        OutputFiles.Systems.Files.Add(OutputFiles.Systems.ClientDir + "design_0" + "\\" + Html5Processor.artefact);
                        if (p.ExitCode != 0)
                        {
                            Logger.LogError("Fehler beim Erzeugen der html5-Daten: project2html.exe ExitCode = " + p.ExitCode, Logger.ErrorType.Fatal, "kfexcproj", Logger.ItemType.None, 0L);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogError("Fehler beim Erzeugen der html5-Daten: " + ex, Logger.ErrorType.Fatal, "kfexcproj", Logger.ItemType.None, 0L);
                }
            }
        }
    }
}
