/*
 * Holds the controller's selected time zone with change notification, and lists every zone value
 * for selection.
 */
using Newtonsoft.Json;
using JaldeMex.Omega.Common.Toolkit;

using JaldeMex.Omega.Services.Resources;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JaldeMex.Omega.Services.Controllers
{
    public class DateTimeConfiguration : NotifyPropertyChangedBase
    {
        private NSwagg.DeviceDateTimeTimezone zone;
        public NSwagg.DeviceDateTimeTimezone Zone { get { return zone; } set { if (zone != value) { zone = value; OnPropertyChanged(nameof(Zone)); } } }

        public DateTimeConfiguration()
        {
            // Sets the field directly, so construction raises no change event; default gives the
            // enum's zero value.
            zone = default(NSwagg.DeviceDateTimeTimezone);
        }

        public static IEnumerable<NSwagg.DeviceDateTimeTimezone> GetAllZones() => Enum.GetValues(typeof(NSwagg.DeviceDateTimeTimezone)).Cast<NSwagg.DeviceDateTimeTimezone>();

    }
}
