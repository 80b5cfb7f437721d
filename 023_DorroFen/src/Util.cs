/*
 * Sunrise and sunset from the sun's position (the equations of the U.S. NOAA solar calculator): the Julian
 * day, the sun's declination and the equation of time give the time at which the sun's centre is 0.833°
 * below the horizon (refraction and the sun's radius) at the Sun node's latitude and longitude (east positive).
 */
using System;

namespace DorroFen
{
    internal static class Util
    {
        private static double Rad(double degrees) => degrees * Math.PI / 180;
        private static double Deg(double radians) => radians * 180 / Math.PI;

        /// <summary>The Julian day at 0:00 UTC of a date.</summary>
        public static double calcJD(int year, int month, int day)
        {
            if (month <= 2)
            {
                year -= 1;
                month += 12;
            }
            var a = Math.Floor(year / 100.0);
            var b = 2 - a + Math.Floor(a / 4);
            return Math.Floor(365.25 * (year + 4716)) + Math.Floor(30.6001 * (month + 1)) + day + b - 1524.5;
        }

        private static double Century(double julianDay) => (julianDay - 2451545.0) / 36525.0;

        private static void Sun(double t, out double declination, out double equationOfTime)
        {
            var meanLong = (280.46646 + t * (36000.76983 + 0.0003032 * t)) % 360;
            var meanAnomaly = 357.52911 + t * (35999.05029 - 0.0001537 * t);
            var eccentricity = 0.016708634 - t * (0.000042037 + 0.0000001267 * t);
            var m = Rad(meanAnomaly);
            var center = Math.Sin(m) * (1.914602 - t * (0.004817 + 0.000014 * t)) + Math.Sin(2 * m) * (0.019993 - 0.000101 * t) + Math.Sin(3 * m) * 0.000289;
            var omega = Rad(125.04 - 1934.136 * t);
            var apparentLong = meanLong + center - 0.00569 - 0.00478 * Math.Sin(omega);
            var meanObliquity = 23 + (26 + (21.448 - t * (46.815 + t * (0.00059 - t * 0.001813))) / 60) / 60;
            var obliquity = meanObliquity + 0.00256 * Math.Cos(omega);
            declination = Deg(Math.Asin(Math.Sin(Rad(obliquity)) * Math.Sin(Rad(apparentLong))));

            var y = Math.Pow(Math.Tan(Rad(obliquity) / 2), 2);
            var l0 = Rad(meanLong);
            equationOfTime = 4 * Deg(y * Math.Sin(2 * l0) - 2 * eccentricity * Math.Sin(m) + 4 * eccentricity * y * Math.Sin(m) * Math.Cos(2 * l0)
                                     - 0.5 * y * y * Math.Sin(4 * l0) - 1.25 * eccentricity * eccentricity * Math.Sin(2 * m));
        }

        /// <summary>Minutes after 0:00 UTC of sunrise (rising) or sunset, computed twice to take the day's motion in.</summary>
        private static double Event(double julianDay, double latitude, double longitude, bool rising)
        {
            var minutes = 720 - 4 * longitude;
            for (var i = 0; i < 2; i++)
            {
                Sun(Century(julianDay + minutes / 1440.0), out var declination, out var equationOfTime);
                var cosHourAngle = Math.Cos(Rad(90.833)) / (Math.Cos(Rad(latitude)) * Math.Cos(Rad(declination))) - Math.Tan(Rad(latitude)) * Math.Tan(Rad(declination));
                var hourAngle = Deg(Math.Acos(Math.Max(-1, Math.Min(1, cosHourAngle))));
                minutes = 720 - 4 * (longitude + (rising ? hourAngle : -hourAngle)) - equationOfTime;
            }
            return minutes;
        }

        public static double calcSunRiseUTC(double julianDay, Sun sun) => Event(julianDay, sun.Latitude, sun.Longitude, true);

        public static double calcSunSetUTC(double julianDay, Sun sun) => Event(julianDay, sun.Latitude, sun.Longitude, false);

        /// <summary>The local time of a moment given in minutes after 0:00 UTC of a date.</summary>
        public static DateTime getDateTime(double minutesUtc, DateTime date) =>
            new DateTime(date.Year, date.Month, date.Day, 0, 0, 0, DateTimeKind.Utc).AddMinutes(minutesUtc).ToLocalTime();
    }
}
