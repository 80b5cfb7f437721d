using System;
using System.Text.RegularExpressions;
using Cyteza.Ets.Common.Extensions;

namespace Cyteza.Ets.Common
{
    /// <summary>
    /// Provides version information about the currently running ETS.
    /// </summary>
    public static class EtsVersion
    {
        private static readonly Regex ExtractProductNameFromProductVersionRegEx = new Regex(@"^(?<ProductName>.*?)(\s+\[.*\])?$");

        private const string ProductNameGroupKey = "ProductName";

        /// <summary>
        /// Gets the currently running version in assembly format (major.minor.build.revision).
        /// </summary>
        public static Version Current => new Version(EtsAssemblyInfo.AssemblyInfo.FileVersion);

        /// <summary>
        /// Gets the currently running version formatted as major.minor.build.
        /// </summary>
        public static string CurrentFormatted => Current.ToString(3);

        /// <summary>
        /// Gets the version string, that a user would display to an ETS user.
        /// Which is something like 6.2 Beta.
        /// </summary>
        public static string DisplayVersion
        {
            get
            {
                var productVersion = EtsAssemblyInfo.AssemblyInfo.ProductVersion;
                var match = ExtractProductNameFromProductVersionRegEx.Match(productVersion);

                if (!match.Success)
                {
                    throw new ApplicationException($"Unable to extract product version from '{productVersion}'");
                }

                return match.Groups[ProductNameGroupKey].Value;
            }
        }

        /// <summary>
        /// Gets characteristics of the currently running ets instance by returning a string that can be used as a 'User-Agent' header field.
        /// The following provides sample content at the moment: ETS/6.2 Beta (x64) MachineName
        /// </summary>
        /// <param name="maxMachineNameLength">If greater than 0, the machine name is truncated to this many characters.</param>
        /// <param name="withUrlEncodedMachineName">Specifies whether the (max length constrained) machine name is included in the url encoded (RFC 1738) result.</param>
        /// <returns>
        /// ETS/6.2 Beta (x64) MachineName.
        /// </returns>
        public static string GetUserAgent(int maxMachineNameLength = 0, bool withUrlEncodedMachineName = false)
        {
            return GetUserAgent(Environment.MachineName, maxMachineNameLength, withUrlEncodedMachineName);
        }

        /// <summary>
        /// Gets characteristics of the currently running ets instance by returning a string that can be used as a 'User-Agent' header field.
        /// The following provides sample content at the moment: ETS/6.2 Beta (x64) MachineName
        /// </summary>
        /// <param name="machineName">The name of the computer.</param>
        /// <param name="maxMachineNameLength">If greater than 0, the machine name is truncated to this many characters.</param>
        /// <param name="withUrlEncodedMachineName">Specifies whether the (max length constrained) machine name is included in the url encoded (RFC 1738) result.</param>
        /// <returns>
        /// ETS/6.2 Beta (x64) MachineName.
        /// </returns>
        internal static string GetUserAgent(string machineName, int maxMachineNameLength = 0, bool withUrlEncodedMachineName = false)
        {
            var displayVersion = DisplayVersion;
            var bitness = Environment.Is64BitProcess ? "x64" : "x86";

            if (maxMachineNameLength > 0)
            {
                machineName = machineName.Truncate(maxMachineNameLength);
            }

            if (withUrlEncodedMachineName)
            {
                machineName = machineName.UrlEncode();
            }

            return $"ETS/{displayVersion} ({bitness}) {machineName}";
        }
    }
}
