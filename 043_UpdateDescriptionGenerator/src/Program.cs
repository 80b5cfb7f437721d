/*
 * Picks a source directory, asks an update generator with lanleLor branding to produce
 * "UpdateDescription.xml" from it, and reports the outcome on the console and as exit code 0 or 1.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using lanleLor.Base;
using lanleLor.Base.Interfaces;
using lanleLor.Extensibility;
using lanleLor.Update;
using lanleLor.Update.Interfaces;

namespace UpdateDescriptionGenerator
{
    internal class Program
    {
        private static int Main(string[] args)
        {
            var updateDescGen = new UpdateGenerator(new AssemblyClassificator(),
                new LocalAssemblyProvider(new AssemblyFilter(), new PathUtils()));

            // Only the first argument is used and any others are ignored; without arguments, the
            // running assembly's folder is used, taken from its CodeBase URI as a local path.
            var path = args.Any()
                ? args.First()
                : Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath);

            try
            {
                Console.WriteLine("lanleLor Update Description Generator\n");
                Console.WriteLine("Source path: " + path);

                updateDescGen.Generate(path, BrandingMode.lanleLor, "UpdateDescription.xml");

                Console.ForegroundColor = ConsoleColor.Green;
                Console.WriteLine("Done");
            }
            catch (Exception exception)
            {
                // Exceptions from the output or from Generate land here, but not those from the
                // constructor calls above the try.
                Console.ForegroundColor = ConsoleColor.Red;
                Console.WriteLine("Error: " + exception.Message);
                return 1;
            }

            return 0;
        }
    }
}
