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

            DateTime dateTime1 = DateTime.Parse(((BusDevice)x).LastTimestamp);
            DateTime dateTime2 = DateTime.Parse(((BusDevice)y).LastTimestamp);

            // Newer timestamps sort first; equal timestamps return 0.
            if (dateTime1 > dateTime2)
            {
                return -1;
            }

            return dateTime1 == dateTime2 ? 0 : 1;
        }
    }
}
