/*
 * Groups simulated devices under a name and sorts them by address once, at construction, choosing
 * the sort from the group name. Two comparers parse address suffixes as version numbers:
 * VersionsComparer reads them directly, while VersionsComparerModified reorders four parts first.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace lanleLor.Base
{
    public class SimulatedDevicesGroup
    {
        #region Constructors

        public SimulatedDevicesGroup(string group, IEnumerable<SimulatedDevice> simulatedDevices)
        {
            Group = group;

            if (group == "SA/S Standard" || group == "SA/S Professional" || group == "SAH/S")
            {
                // Both prefixes are stripped, so SAH/S8.6.1 compares as version 8.6.1;
                // Version.Parse needs two to four numeric parts.
                SimulatedDevices = simulatedDevices.OrderBy(sd => sd.Address.Replace("SA/S", "").Replace("SAH/S",""), new VersionsComparer()).ToArray();
            }
            else if(group == "JRA/S.x.x.x.1" || group == "JRA/S.x.x.x.2")
            {
                SimulatedDevices = simulatedDevices.OrderBy(sd => sd.Address.Replace("JRA/S", ""), new VersionsComparerModified()).ToArray();
            }
            else
            {
                // Any other group sorts by the raw address string.
                SimulatedDevices = simulatedDevices.OrderBy(sd => sd.Address).ToArray();
            }
        }

        #endregion Constructors

        #region Properties

        public string Group { get; }

        public IEnumerable<SimulatedDevice> SimulatedDevices { get; }

        #endregion Properties
    }

    public class VersionsComparer : IComparer<string>
    {
        #region IComparer<string> Members

        public int Compare(string x, string y)
        {
            var version1 = Version.Parse(x);
            var version2 = Version.Parse(y);
            return version1.CompareTo(version2);
        }

        #endregion IComparer<string> Members

    }

    public class VersionsComparerModified : IComparer<string>
    {
        #region IComparer<string> Members

        public int Compare(string x, string y)
        {
            string[] xParts = x.Split('.');
            string[] yParts = y.Split('.');
            var version1 = new Version(Convert.ToInt32(xParts[1]), Convert.ToInt32(xParts[2]), Convert.ToInt32(xParts[0]), Convert.ToInt32(xParts[3]));
            var version2 = new Version(Convert.ToInt32(yParts[1]), Convert.ToInt32(yParts[2]), Convert.ToInt32(yParts[0]), Convert.ToInt32(yParts[3]));
            return version1.CompareTo(version2);
        }

        #endregion IComparer<string> Members
    }
}
