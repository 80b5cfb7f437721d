using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using lanleLor.Configuration;

namespace BrandingConfigurator
{
    internal class Program
    {
        public static readonly List<string> ValidBrandings = new List<string>
                                                             {
                                                                 "DRAVEVIO",
                                                                 "MELMENEX",
                                                                 "OEM",
                                                                 "Zalriza",
                                                                 "Melveto",
                                                                 "Quasario"
                                                             };

        private static int Main(string[] args)
        {
            if(args.Length != 1)
            {
                Console.WriteLine("Application usage: BrandingConfigurator <Branding>");
                return -1;
            }

            var executingDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            Console.WriteLine("Using args: " + string.Join(" ", args));
            Console.WriteLine("Working in: " + executingDir);

            var appPath = Path.Combine(executingDir, "Application.exe");

            if(!args[0].IsBranding())
            {
                Console.WriteLine("Branding: " + args[0] + " is invalid");
                return -1;
            }

            if(!File.Exists(appPath))
            {
                Console.WriteLine("File " + appPath + " doesn't exist");
                return -1;
            }

            ManualChangeOfBranding(args[0], appPath);

            ResetLanguageSetting(appPath);

            return 0;
        }

        private static void ResetLanguageSetting(string pathToApplicationExe)
        {
            // Set the Language to System default
            var settingsManager = new SettingsManager(pathToApplicationExe);
            settingsManager.SetValue("Presentation language", string.Empty, false);
        }

        private static void ManualChangeOfBranding(string branding, string pathToApplicationExe)
        {
            var sm = new SettingsManager(pathToApplicationExe);

            /// Below code and Default setting in App.config of the branded project is required to ensure that even the Secret / Sensistive keys are encrypted.
            sm.EncryptConfigSection();

            // First set the brand to empty value since if the existing one is the same wont be set - it is important
            sm.SetDefaultValue("Brand", string.Empty);
            sm.SetValue("Brand", branding);
        }
    }

    public static class Helpers
    {
        /// <summary> Returns true when the string is equal to any of the predefined allowed branding strings </summary>
        public static bool IsBranding(this string brand)
        {
            return Program.ValidBrandings.Contains(brand);
        }
    }
}
