/*
 * Sorts BusDevice objects by their LastTimestamp text, newest first, by parsing both values with
 * DateTime.Parse; any other object type throws ArgumentException.
 */
using System;
using System.Collections;
using JaldeMex.Omega.UI.Diagnostics.Cyteza.Model;

namespace JaldeMex.Omega.UI.Diagnostics.Cyteza.Tools.IdentifyDevice.Model
{
    public class SortBusDevicesByTimestamp : IComparer
    {
        public int Compare(object x, object y)
        {
            if (!(x is BusDevice) || !(y is BusDevice))
            {
                throw new ArgumentException("SortBusDevices can only sort BusDevice objects.");
            }

            DateTime xTimestamp = DateTime.Parse(((BusDevice)x).LastTimestamp);
            DateTime yTimestamp = DateTime.Parse(((BusDevice)y).LastTimestamp);

            // Newer timestamps sort first; equal timestamps return 0.
            if (xTimestamp > yTimestamp)
            {
                return -1;
            }

            return xTimestamp == yTimestamp ? 0 : 1;
        }
    }
}
