/*
 * Computes today's sunrise and sunset once a minute and derives the dawn, day, dusk and night
 * boundaries from them using minute offsets. It then publishes the current phase, a 0–100 sun
 * position and the sun's azimuth and altitude. The Sun node creates a one-shot timer in OnInit and
 * runs Calculate once in OnStart and again on every tick, so OnInit must run before OnStart.
 * Calculate reads the location and offset settings, stores results in the value properties and
 * reports them through Host.PropertyChanged, mostly only when they change. SunPosition is a
 * stateless helper that turns a time and coordinates into degrees, returned in SunPositionData.
 */
using System;
using System.Runtime.Serialization;
using BOSCommon.Node.Attributes;
using BOSCommon.Node.Common;
using System.ComponentModel;
using System.Collections.Generic;
using Timer = System.Timers.Timer;
using BOSCommon.ValueTypes;

namespace DorroFen
{
    [Serializable]
    [NodeInfo(SystemNode = true, DisplayName = "Sun", Icon = "Sun.svg", Info = "Calculates sunset/sunrise time from building\'s geographical location.")]
    public class Sun : NodeBase
    {
        #region Properties

        /// <summary>
        /// Calculate sets Mode.Mode to an index into these four labels, together with the matching
        /// boolean flags, so the label order and those indexes must stay in step.
        /// </summary>
        [NodeValue(DisplayName = "Mode", Description = "Integer value indicating day mode (0=Dawn, 1=Day, 2=Dusk, 3=Night).", ReadOnly = true)]
        public BOSEnum Mode { get; set; } = new BOSEnum(new() {"Dawn", "Day", "Dusk", "Night"});
        #endregion

        #region ConstructorAndDestructor
        public Sun()
        {
            
        }

        public Sun(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {
            
        }

        /// <summary>
        /// Seeds default coordinates and offsets: dawn starts 15 minutes before sunrise and day 15
        /// minutes after it, dusk 15 minutes before sunset and night 15 minutes after.
        /// </summary>
        protected override void OnCreate()
        {
            base.OnCreate();
            Latitude = 46.0569;
            Longitude = 14.5058;
            DawnOffset = -15;
            DayOffset = 15;
            DuskOffset = -15;
            NightOffset = 15;
        }
        #endregion

        #region Setting

        [NodeSetting(DisplayName = "Latitude", Category="Location", Description="Geographical location of the building.", Editor="General.TypeEditors.SunPositionTypeEditor")]
        public double Latitude { get; set; }
        [NodeSetting(DisplayName = "Longitude", Category="Location", Description="Geographical location of the building.", Editor="General.TypeEditors.SunPositionTypeEditor")]
        public double Longitude { get; set; }

        /// <summary>
        /// The offsets are whole minutes added to sunrise or sunset in Calculate, and its phase
        /// windows are only non-empty when DawnTime &lt; DayTime &lt; DuskTime &lt; NightTime.
        /// </summary>
        [NodeSetting(DisplayName = "Dawn Offset", Category="Offsets", Description="Offset in minutes from the calculated sunrise. Dawn Offset must be lower than Day Offset.")] 
        public int DawnOffset { get; set; }

        [NodeSetting(DisplayName = "Day Offset", Category="Offsets", Description="Offset in minutes from the calculated sunrise. Day Offset must be higher than Dawn Offset.")]
        public int DayOffset { get; set; }

        [NodeSetting(DisplayName = "Dusk Offset", Category="Offsets", Description="Offset in minutes from the calculated sunset. Dusk Offset must be lower than Night Offset.")]
        public int DuskOffset { get; set; }

        [NodeSetting(DisplayName = "Night Offset", Category="Offsets", Description="Offset in minutes from the calculated sunset. Night Offset must be higher than Dusk Offset.")]
        public int NightOffset { get; set; }
        #endregion

        #region Value

        [NodeValue(DisplayName = "Sunrise", Description = "Calculated time of sunrise including offset.", ReadOnly = true)]
        public TimeSpan Sunrise { get; set; }

        [NodeValue(DisplayName = "Sunset", Description = "Calculated time of sunset including offset.", ReadOnly = true)]
        public TimeSpan Sunset { get; set; }

        [NodeValue(DisplayName = "Dawn Time", Description = "Calculated time of dawn.", ReadOnly = true)]
        public TimeSpan DawnTime { get; set; }

        [NodeValue(DisplayName = "Day Time", Description = "Calculated time of day.", ReadOnly = true)]
        public TimeSpan DayTime { get; set; }

        [NodeValue(DisplayName = "Dusk Time", Description = "Calculated time of dawn.", ReadOnly = true)]
        public TimeSpan DuskTime { get; set; }

        [NodeValue(DisplayName = "Night Time", Description = "Calculated time of night.", ReadOnly = true)]
        public TimeSpan NightTime { get; set; }

        [NodeValue(DisplayName = "Dawn", Description = "Property indicating dawn state.", ReadOnly = true, Template="Dawn")]
        public bool Dawn { get; set; }

        [NodeValue(DisplayName = "Day", Description = "Property indicating day state.", ReadOnly = true, Template = "Day")]
        public bool Day { get; set; }

        [NodeValue(DisplayName = "Dusk", Description = "Property indicating dusk state.", ReadOnly = true, Template = "Dusk")]
        public bool Dusk { get; set; }

        [NodeValue(DisplayName = "Night", Description = "Property indicating night state.", ReadOnly = true, Template = "Night")]
        public bool Night { get; set; }

        [NodeValue(DisplayName = "Not Day", Description = "Property indicating dusk, dawn or night state.", ReadOnly = true, Template="Label")]
        public bool NotDay { get; set; }

        [NodeValue(DisplayName = "Position", Description = "Position of the sun (0=Sunrise, 100=Sunset).", ReadOnly = true, Template = "Percent [%]")]
        public int Position { get; set; }

        [NodeValue(DisplayName = "Azimuth", Description = "Azimuth of the sun.", ReadOnly = true, Template = "Angle [°]")]
        public double Azimuth { get; set; }

        [NodeValue(DisplayName = "Altitude", Description = "Altitude of the sun.", ReadOnly = true, Template="Angle [°]")]
        public double Altitude { get; set; }
        #endregion


        #region Behaviors

        private Timer mTimer;

        protected override void OnInit()
        {
            base.OnInit();
            // The timer is one-shot, and each tick restarts it after Calculate returns, so runs
            // never overlap and each starts about a minute after the previous one ended.
            mTimer = new Timer(60000) {AutoReset = false};
            mTimer.Elapsed += timer1_Tick;
        }

        protected override void OnStart()
        {
            base.OnStart();
            Calculate();
            mTimer.Start();
        }

        protected override void OnStop()
        {
            base.OnStop();
            // The handler is detached before stopping and disposing, and the field is cleared so a
            // second stop skips this block.
            if (mTimer != null)
            {
                mTimer.Elapsed -= timer1_Tick;
                mTimer.Stop();
                mTimer.Dispose();
                mTimer = null;
            }
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            Calculate();
            try
            {
                mTimer?.Start();
            }
            catch (ObjectDisposedException)
            {
                // The node was stopped while Calculate was running.
            }
        }

        /// <summary>
        /// Sunrise and Sunset must be stored first, because every later step reads those properties
        /// rather than the local variables.
        /// </summary>
        private void Calculate()
        {
            var locationDate = DateTime.Now;

            var julianDay = Util.calcJD(locationDate.Year, locationDate.Month, locationDate.Day);

            // The result is combined with today's date by Util.getDateTime, and only its TimeOfDay
            // is kept and published when it differs from the stored value.
            var sunrise = Util.getDateTime(Util.calcSunRiseUTC(julianDay, this), locationDate);
            if (Sunrise != sunrise.TimeOfDay)
            {
                Sunrise = sunrise.TimeOfDay;
                Host.PropertyChanged(nameof(Sunrise), Sunrise);
            }

            var sunset = Util.getDateTime(Util.calcSunSetUTC(julianDay, this), locationDate);
            if (Sunset != sunset.TimeOfDay)
            {
                Sunset = sunset.TimeOfDay;
                Host.PropertyChanged(nameof(Sunset), Sunset);
            }

            // Rebuilds today's sunrise truncated to whole minutes and adds the offset, and
            // TimeOfDay wraps past midnight: sunrise 06:42:30 with DawnOffset -15 gives 06:27, and
            // 23:55 plus 15 would give 00:10.
            var dawnTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, Sunrise.Hours, Sunrise.Minutes, 0);
            dawnTime = dawnTime.AddMinutes(DawnOffset);
            if (DawnTime != dawnTime.TimeOfDay)
            {
                DawnTime = dawnTime.TimeOfDay;
                Host.PropertyChanged(nameof(DawnTime), DawnTime);
            }

            var dayTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, Sunrise.Hours, Sunrise.Minutes, 0);
            dayTime = dayTime.AddMinutes(DayOffset);
            if (DayTime != dayTime.TimeOfDay)
            {
                DayTime = dayTime.TimeOfDay;
                Host.PropertyChanged(nameof(DayTime), DayTime);
            }

            // Dusk and night use the same construction on Sunset, e.g. a sunset of 19:08 with
            // offsets -15 and 15 gives 18:53 and 19:23.
            var duskTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, Sunset.Hours, Sunset.Minutes, 0);
            duskTime = duskTime.AddMinutes(DuskOffset);
            if (DuskTime != duskTime.TimeOfDay)
            {
                DuskTime = duskTime.TimeOfDay;
                Host.PropertyChanged(nameof(DuskTime), DuskTime);
            }

            var nightTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, Sunset.Hours, Sunset.Minutes, 0);
            nightTime = nightTime.AddMinutes(NightOffset);
            if (NightTime != nightTime.TimeOfDay)
            {
                NightTime = nightTime.TimeOfDay;
                Host.PropertyChanged(nameof(NightTime), NightTime);
            }

            // Each window uses strict comparisons and also requires its flag to be off, so a phase
            // is entered only once. At an exact boundary, such as now equal to DayTime, no window
            // matches and the previous flags stay until the next tick.
            var modeChanged = false; 
            if (DawnTime < DateTime.Now.TimeOfDay && DateTime.Now.TimeOfDay < DayTime && !Dawn)
            {
                Dawn = true;
                Day = false;
                NotDay = true;
                Dusk = false;
                Night = false;
                modeChanged = true;
                Mode.Mode = 0;
            }
            if (DayTime < DateTime.Now.TimeOfDay && DateTime.Now.TimeOfDay < DuskTime && !Day)
            {
                Dawn = false;
                Day = true;
                NotDay = false;
                Dusk = false;
                Night = false;
                modeChanged = true;
                Mode.Mode = 1;
            }
            if (DuskTime < DateTime.Now.TimeOfDay && DateTime.Now.TimeOfDay < NightTime && !Dusk)
            {
                Dawn = false;
                Day = false;
                NotDay = true;
                Dusk = true;
                Night = false;
                modeChanged = true;
                Mode.Mode = 2;
            }
            // Night is whatever lies outside DawnTime..NightTime: outside that span, Night is set
            // if not already on, and inside it the earlier checks decide.
            if (DawnTime < DateTime.Now.TimeOfDay && DateTime.Now.TimeOfDay < NightTime)
            {
                // skip this
            }
            else if (!Night)
            {
                Dawn = false;
                Day = false;
                NotDay = true;
                Dusk = false;
                Night = true;
                modeChanged = true;
                Mode.Mode = 3;
            }

            // Whenever any phase was entered, all five flags and Mode are published together,
            // including those whose value did not change.
            if (modeChanged)
            {
                Host.PropertyChanged(nameof(Dawn), Dawn);
                Host.PropertyChanged(nameof(Day), Day);
                Host.PropertyChanged(nameof(NotDay), NotDay);
                Host.PropertyChanged(nameof(Dusk), Dusk);
                Host.PropertyChanged(nameof(Night), Night);
                Host.PropertyChanged(nameof(Mode), Mode);
            }

            // Outside sunrise–sunset the position is 100, and inside it is the elapsed share of
            // daylight, truncated: sunrise 06:00, sunset 18:00 and now 09:00 give 180 / 720 * 100
            // = 25. It is published on every run.
            Position = 0;
            if (DateTime.Now.TimeOfDay < Sunrise || DateTime.Now.TimeOfDay > Sunset)
                Position = 100;
            else
            {
                var dayLength = Sunset - Sunrise;
                var dawnLength = DateTime.Now.TimeOfDay - Sunrise;
                Position = (int)(dawnLength.TotalMinutes / dayLength.TotalMinutes * 100);
            }
            Host.PropertyChanged(nameof(Position), Position);

            var spData = SunPosition.CalculateSunPosition(locationDate, Latitude, Longitude);
            // Because the comparison is against double.Epsilon, any nonzero difference counts as a
            // change.
            if (Math.Abs(Azimuth - spData.Azimuth) > double.Epsilon)
            {
                Azimuth = spData.Azimuth;
                Host.PropertyChanged(nameof(Azimuth), Azimuth);
            }
            if (Math.Abs(Altitude - spData.Altitude) > double.Epsilon)
            {
                Altitude = spData.Altitude;
                Host.PropertyChanged(nameof(Altitude), Altitude);
            }
        }
        #endregion

        #region UpdateFunctions

        /// <summary>
        /// Returns the stored settings unchanged.
        /// </summary>
        public List<NodeSettingData> ConvertSettings(List<NodeSettingData> input)
        {
            return input;
        }
        #endregion
    }

    public static class SunPosition
    {
        private const double Deg2Rad = 0.017453292519943295;
        private const double Rad2Deg = 57.29577951308232;

        public static SunPositionData CalculateSunPosition(DateTime dateTime, double latitude, double longitude)
        {
            // All the astronomy is done in UTC, and a Local or Unspecified DateTime is converted
            // from the machine's local zone.
            var universalTime = dateTime.ToUniversalTime();
            // A day count built from whole-number year, month and day terms, with the time of day
            // added later.
            var jd = (367*universalTime.Year
                - (int)((7*(universalTime.Year + ((int)((universalTime.Month + 9)/12.0))))*0.25)
                + (int)(275*universalTime.Month/9.0) + universalTime.Day - 730531.5);
            var time = (jd/36525.0);

            // The UTC hours are scaled by 15 to degrees and the site longitude is added, giving a
            // local angle that is normalised further down.
            var meanLongitude = ((6.6974 + 2400.0513*time + (1.0027379092558308)*universalTime.TimeOfDay.TotalHours)*15 + longitude);

            // Recomputed in Julian centuries with the fractional day included, for the solar terms
            // that follow.
            time = (jd + (universalTime.TimeOfDay.TotalHours/24.0))/36525.0;
            var axialTilt = CorrectAngle(Deg2Rad*(280.466 + 36000.770*time));

            var meanAnomoly = CorrectAngle(Deg2Rad*(357.529 + 35999.050*time));

            var equationOfCenter = Deg2Rad*((1.915 - 0.005*time)*Math.Sin(meanAnomoly) + 0.020*Math.Sin(2.0*meanAnomoly));

            // Sum of axialTilt and the equation-of-centre correction, folded into 0..2π.
            var longitudeP = CorrectAngle(axialTilt + equationOfCenter);

            var obliquity = Deg2Rad*(23.439 - 0.013*time);

            var rightAscension = Math.Atan2(Math.Cos(obliquity)*Math.Sin(longitudeP), Math.Cos(longitudeP));

            var declination = Math.Asin(Math.Sin(rightAscension)*Math.Sin(obliquity));

            // Folded into -π..π, so the altitude and azimuth formulas see a signed angle.
            var siderealTime = CorrectAngle(meanLongitude*Deg2Rad) - rightAscension;
            if (siderealTime > Math.PI) siderealTime -= Math.PI*2.0;

            var altitude = Math.Asin(Math.Sin(latitude*Deg2Rad)*Math.Sin(declination) + Math.Cos(latitude*Deg2Rad)
                *Math.Cos(declination)*Math.Cos(siderealTime));

            var y = -Math.Sin(siderealTime);
            var x = Math.Tan(declination)*Math.Cos(latitude*Deg2Rad) - Math.Sin(latitude*Deg2Rad)*Math.Cos(siderealTime);

            // Atan only covers -π/2..π/2, so the quadrant is fixed from x and y, giving 0..2π: x =
            // -1, y = 1 gives -π/4 + π, i.e. 135°.
            var azimuth = Math.Atan(y/x);
            if (x < 0.0)
                azimuth += Math.PI;
            else if (y < 0.0)
                azimuth += Math.PI*2.0;

            return new SunPositionData
            {
                Altitude = altitude*Rad2Deg,
                Azimuth = azimuth*Rad2Deg
            };
        }

        /// <summary>
        /// Folds a radian angle into 0..2π: -π/2 becomes 3π/2, 5π becomes π, and exact multiples
        /// such as 2π or -2π return 2π.
        /// </summary>
        private static double CorrectAngle(double angleInRadians)
        {
            if (angleInRadians < 0.0)
                return (2.0*Math.PI) - (Math.Abs(angleInRadians)%(2.0*Math.PI));

            if (angleInRadians > 2.0*Math.PI)
                return angleInRadians%(2.0*Math.PI);
            return angleInRadians;
        }
    }

    /// <summary>
    /// Holds the result, with both values in degrees.
    /// </summary>
    public class SunPositionData
    {
        public double Azimuth { get; set; }
        public double Altitude { get; set; }
    }

}
