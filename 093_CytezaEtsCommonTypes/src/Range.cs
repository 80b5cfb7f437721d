/*
 * Holds an inclusive block of 16-bit addresses as two immutable bounds, with the all-zero value
 * standing for an empty or failed result. Text enters through a parsing constructor that tries
 * decimal pairs, hex pairs, main-group and middle-group notation in turn. The group constructors
 * turn main and middle numbers into blocks of 2048 and 256 addresses. Address 0 is moved to 1 in
 * those blocks, so every group test maps a start of 1 back to 0. Formatting reverses this: a range
 * that forms a whole group prints in group notation, otherwise as numbers built from a small
 * format pattern.
 */
using System;
using System.Text.RegularExpressions;

namespace Cyteza.Ets.Common.Types
{
    /// <summary>
    /// Default(Range) is 0..0 and equals Empty, so an unset field or a failed parse reads as Empty.
    /// </summary>
    public struct Range : IEquatable<Range>, IFormattable
    {

        private static readonly Regex s_regexHexInputSingle = new Regex(@"^(0x|\$)(?<hex>[0-9A-Fa-f]{1,4})$", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.CultureInvariant);
        /// <summary>
        /// Both ends need their own "0x" or "$" prefix, for example "0x0800-0x0FFF"; "...", "-" or
        /// "_" may join them.
        /// </summary>
        private static readonly Regex s_regexHexInputBoth = new Regex(@"^(0x|\$)(?<start>[0-9A-Fa-f]{1,4})(\.\.\.|-|_)(0x|\$)(?<end>[0-9A-Fa-f]{1,4})$", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.CultureInvariant);
        private static readonly Regex s_regexNumericInputBoth = new Regex(@"^(?<start>\d{1,5})(\.\.\.|-|_)(?<end>\d{1,5})$", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.CultureInvariant);
        /// <summary>
        /// Accepts a main group of one or two digits, optionally followed by up to two
        /// separator-dash pairs such as "3/-/-".
        /// </summary>
        private static readonly Regex s_regexMainGroupInput = new Regex(@"^(?<main>\d{1,2})([\s|/|_|,|\-|;|\t]-){0,2}$", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.CultureInvariant);
        /// <summary>
        /// Accepts main and a single-digit middle group, such as "3/2" or "3/2/-"; the digit is
        /// range-checked later by the middle-group constructor.
        /// </summary>
        private static readonly Regex s_regexMiddleGroupInput = new Regex(@"^(?<main>\d{1,2})[\s|/|_|,|\-|;|\t](?<middle>\d{1})([\s|/|_|,|\-|;|\t]-)?$", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.CultureInvariant);
        /// <summary>
        /// Matches format patterns such as "[D...D]" or "0x(x-x)": an optional hex modifier, an
        /// optional opening bracket, a start and end letter with a separator, and an optional
        /// closing bracket.
        /// </summary>
        private static readonly Regex s_regexFormat = new Regex(@"^(?<mod>(\$|0x)?)(?<prefix>(<|\[|\()?)(?<start>x|X|D){1}(?<seperator>\.\.\.|-){1}(?<end>x|X|D){1}(?<suffix>(>|\]|\))?)$", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.CultureInvariant);

        /// <summary>
        /// Static and settable through DefaultHexPrefix, so a change affects hex output for every
        /// Range.
        /// </summary>
        private static string s_defaultHexPrefix = "$";

        private static string s_defaultFormatProvider = "(D...D)";

        private readonly ushort _start;
        private readonly ushort _end;

        /// <summary>
        /// Patterns are tried in a fixed order and the first match wins; when none matches, both
        /// bounds stay 0 and the result is Empty.
        /// </summary>
        private Range(string rangeString, bool withException)
        {
            ushort start = 0;
            ushort end = 0;

            if (s_regexNumericInputBoth.IsMatch(rangeString))
            {
                var match = s_regexNumericInputBoth.Match(rangeString);
                if (!ushort.TryParse(match.Groups["start"].Value, out start) || !ushort.TryParse(match.Groups["end"].Value, out end))
                {
                    start = 0;
                    end = 0;
                }
            }
            else if (s_regexHexInputBoth.IsMatch(rangeString))
            {
                var match = s_regexHexInputBoth.Match(rangeString);
                start = Convert.ToUInt16(match.Groups["start"].Value, 16);
                end = Convert.ToUInt16(match.Groups["end"].Value, 16);
            }
            else if (s_regexMainGroupInput.IsMatch(rangeString))
            {
                var match = s_regexMainGroupInput.Match(rangeString);
                var mainAddress = Convert.ToByte(match.Groups["main"].Value);
                // Built with withException false so a main group above 31 yields Empty here and is
                // reported by the single check below.
                var range = new Range(mainAddress, false);
                start = range.Start;
                end = range.End;
            }
            else if (s_regexMiddleGroupInput.IsMatch(rangeString))
            {
                var match = s_regexMiddleGroupInput.Match(rangeString);
                var mainAddress = Convert.ToByte(match.Groups["main"].Value);
                var middleAddress = Convert.ToByte(match.Groups["middle"].Value);
                var range = new Range(mainAddress, middleAddress, false);
                start = range.Start;
                end = range.End;
            }

            // With exceptions on, an end below the start already throws from the public
            // constructor here, and a 0..0 result, including text that matched nothing, is
            // rejected as invalid text.
            if (!withException && end < start)
            {
                start = 0;
                end = 0;
            }

            if (withException && new Range(start, end) == Empty)
            {
                throw new ArgumentException($"'{rangeString}' is not a valid group range string", "rangeString");
            }

            _start = start;
            _end = end;
        }

        public Range(string rangeString) : this(rangeString, true)
        {
        }

        /// <summary>
        /// Reports failure as false with result set to Empty instead of throwing the
        /// ArgumentException; a text that parses to 0..0 also counts as failure.
        /// </summary>
        public static bool TryParse(string rangeString, out Range result)
        {
            result = new Range(rangeString, false);
            return result != Empty;
        }

        public static Range Parse(string rangeString)
        {
            return new Range(rangeString);
        }

        /// <summary>
        /// Middle group m of main group g covers 256 addresses starting m*256 into g's block; for
        /// example g=2, m=3 gives 4096+768, so 4864..5119.
        /// </summary>
        private Range(byte mainAddress, byte middleAddress, bool withException)
        {
            this._start = 0;
            this._end = 0;

            if (middleAddress <= 7)
            {
                // A main group above 31 gives Empty here, or throws for "mainAddress" first when
                // exceptions are on.
                var main = new Range(mainAddress, withException);

                if (main != Empty)
                {
                    // Main group 0 starts at 1, so its base is taken back to 0 before the middle
                    // offset is added; otherwise 0/1 would begin at 257.
                    var baseAddress = main.Start == 1 ? (ushort)0 : main.Start;

                    this._start = (ushort)(baseAddress + (middleAddress * 256));
                    this._end = (ushort)(this._start + 255);

                    // Only 0/0 reaches this, giving 1..255, which matches the way main group 0 is
                    // built.
                    if (this._start == 0)
                    {
                        this._start = 1;
                    }
                }
            }

            if (withException && this == Empty)
            {
                throw new ArgumentOutOfRangeException("middleAddress");
            }
        }

        public Range(byte mainAddress, byte middleAddress) : this(mainAddress, middleAddress, true)
        {
        }

        /// <summary>
        /// Main group g spans g*2048 to g*2048+2047; g=31 gives 63488..65535, the top of the ushort
        /// range, and g=0 gives 1..2047.
        /// </summary>
        private Range(byte mainAddress, bool withException)
        {
            this._start = 0;
            this._end = 0;

            if (mainAddress <= 31)
            {
                this._start = (ushort)(mainAddress * 2048);
                this._end = (ushort)(this._start + 2047);

                if (this._start == 0)
                {
                    this._start = 1;
                }
            }

            if (withException && this == Empty)
            {
                throw new ArgumentOutOfRangeException("mainAddress");
            }
        }

        public Range(byte mainAddress) : this(mainAddress, true)
        {
        }

        /// <summary>
        /// Equal bounds are accepted and make a one-address range; only an end below the start
        /// throws.
        /// </summary>
        public Range(ushort start, ushort end)
        {
            if (end < start)
            {
                throw new ArgumentException($"end ({end}) is less or equal start ({start})");
            }

            this._start = start;
            this._end = end;
        }

        public static Range Empty
        {
            get
            {
                return new Range();
            }
        }

        /// <summary>
        /// The sum is computed in int, so an end past 65535 is caught before the cast; start 65500
        /// with width 40 reaches 65539 and returns Empty with overflow set, while start 100 with
        /// width 50 gives 100..149.
        /// </summary>
        public static Range FromStartAndWidth(ushort start, ushort width, out bool overflow)
        {
            if ((start + (width - 1)) > ushort.MaxValue)
            {
                overflow = true;
                return Empty;
            }

            overflow = false;
            return new Range(start, (ushort)((start + width) - 1));
        }

        public bool IsEmpty
        {
            get
            {
                return _start == 0 && _end == 0;
            }
        }

        /// <summary>
        /// Both bounds are inclusive, so Start and End themselves are in range.
        /// </summary>
        public bool IsAddressInRange(ushort address)
        {
            if (Start <= address && End >= address)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Same inclusive test as IsAddressInRange.
        /// </summary>
        public bool IsInRange(ushort address)
        {
            if (address >= Start && address <= End)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The clauses cover the other start inside this range, the other end inside this range,
        /// and this start inside the other range, which together catch every shared address; 10..20
        /// and 20..30 overlap, but 10..20 and 21..30 do not.
        /// </summary>
        public bool OverlapsWith(Range other)
        {
            if ((End >= other.Start) && (other.Start >= Start) ||
                (End >= other.End) && (other.End >= Start) ||
                (other.End >= Start) && (Start >= other.Start))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Containment is inclusive, so equal ranges include each other.
        /// </summary>
        public bool Includes(Range thisRange)
        {
            if (Start <= thisRange.Start && End >= thisRange.End)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The new block begins right after End; End 100 with width 10 gives 101..110, and the int
        /// sum flags overflow before any ushort wraps.
        /// </summary>
        public Range NextToRight(ushort width, out bool overflow)
        {
            if ((End + width) > ushort.MaxValue)
            {
                overflow = true;
                return Empty;
            }

            var rStart = (ushort)(End + 1);

            overflow = false;
            return new Range(rStart, (ushort)((rStart + width) - 1));
        }
        /// <summary>
        /// True when the given range begins right after this one ends; End+1 is int, so a range
        /// ending at 65535 never has a right neighbour.
        /// </summary>
        public bool IsNextToRight(Range range)
        {
            if ((End + 1) == range.Start)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Start-1 is int, so a range starting at 0 gets -1 and never has a left neighbour.
        /// </summary>
        public bool IsNextToLeft(Range range)
        {
            if ((Start - 1) == range.End)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Overlapping or touching ranges merge into their smallest and largest bounds; 10..20 with
        /// 21..30 gives 10..30, while a gap throws.
        /// </summary>
        public Range Combine(Range other)
        {
            if (!OverlapsWith(other) && !IsNextToLeft(other) && !IsNextToRight(other))
            {
                throw new InvalidOperationException("Only ranges that overlaps or are directly attached either to the left or right can be combined");
            }
            return new Range(Math.Min(Start, other.Start), Math.Max(End, other.End));
        }

        #region Operators

        /// <summary>
        /// Strict ordering with no shared address; overlapping ranges are neither less nor greater
        /// than each other.
        /// </summary>
        public static bool operator <(Range left, Range right)
        {
            return left.End < right.Start;
        }

        public static bool operator >(Range left, Range right)
        {
            return left.Start > right.End;
        }

        /// <summary>
        /// Value equality on both bounds, so any range built as 0..0 equals Empty.
        /// </summary>
        public static bool operator ==(Range left, Range right)
        {
            return left.Equals(right);
        }
        
        public static bool operator !=(Range left, Range right)
        {
            return !left.Equals(right);
        }
        #endregion

        public ushort End
        {
            get
            {
                return _end;
            }
        }

        /// <summary>
        /// Both ends count, so 10..20 has width 11.
        /// </summary>
        public ushort Width
        {
            get
            {
                return (ushort)(End - Start + 1);
            }
        }

        public ushort Start
        {
            get
            {
                return _start;
            }
        }


        public bool Equals(Range other)
        {
            return other._start == _start && other._end == _end;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            // Only a boxed Range can be equal; other types return false before the cast.
            if (obj.GetType() != typeof(Range))
            {
                return false;
            }

            return Equals((Range)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Built from the same two fields Equals compares, so equal ranges hash alike.
                return (((int)_start) * 397) ^ _end.GetHashCode();
            }
        }

        public bool IsMiddleGroupCompliant
        {
            get
            {
                // A start of 1 is read as 0 so the blocks made for main group 0 still test as
                // aligned.
                var baseAddress = _start == 1 ? (ushort)0 : _start;

                // A middle group is a 256-aligned block of exactly 256 addresses; 4864..5119
                // passes since 4864 % 256 is 0.
                if ((baseAddress % 256) == 0 && (baseAddress + 255) == _end)
                {
                    return true;
                }

                return false;
            }
        }

        public ushort MainGroupAddress
        {
            get
            {
                if (this.IsMainGroupCompliant || this.IsMiddleGroupCompliant)
                {
                    // Integer division gives the main group; 4864 / 2048 is 2, and a start of 1
                    // gives 0.
                    return (ushort)(_start / 2048);
                }

                throw new NotSupportedException(string.Format("{0}-{1} is not main group compliant", _start, _end));
            }
        }

        public ushort MiddleGroupAddress
        {
            get
            {
                if (this.IsMiddleGroupCompliant)
                {
                    // The offset inside the main block, divided by 256, gives the middle group;
                    // (4864 % 2048) / 256 is 768 / 256, which is 3.
                    return (ushort)((_start % 2048) / 256);
                }

                throw new NotSupportedException(string.Format("{0}-{1} is not middle group compliant", _start, _end));
            }
        }

        #region ToString

        public static string DefaultHexPrefix
        {
            get { return s_defaultHexPrefix; }
            set { s_defaultHexPrefix = value; }
        }

        public static string DefaultFormatProvider
        {
            get { return s_defaultFormatProvider; }
            set { s_defaultFormatProvider = value; }
        }


        public bool IsMainGroupCompliant
        {
            get
            {
                var baseAddress = _start == 1 ? (ushort)0 : _start;

                // A main group is a 2048-aligned block of exactly 2048 addresses, such as
                // 63488..65535 for group 31.
                if ((baseAddress % 2048) == 0 && (baseAddress + 2047) == _end)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// The provider is not consulted; only format selects the output.
        /// </summary>
        public string ToString(string format, IFormatProvider formatProvider)
        {
            return this.ToString(format);
        }

        /// <summary>
        /// Plain decimal bounds, such as "1-2047".
        /// </summary>
        public override string ToString()
        {
            return this.ToString(null);
        }

        /// <summary>
        /// "E3" forces group notation and throws for other ranges, "B" uses group notation only
        /// where possible, and anything else must match the format pattern or a
        /// NotSupportedException follows.
        /// </summary>
        public string ToString(string format)
        {
            if (format == null)
            {
                return string.Format("{0}-{1}", _start, _end);
            }

            if (format == "E3")
            {
                return this.ToStringFromE3();
            }

            if (format == "B")
            {
                return ToStringFromBestMatching();
            }

            if (s_regexFormat.IsMatch(format))
            {
                var match = s_regexFormat.Match(format);
                var modifier = match.Groups["mod"].Value;
                var startString = GetNumberString(_start, modifier, match.Groups["start"].Value);
                var endString = GetNumberString(_end, modifier, match.Groups["end"].Value);

                // The replacement keeps the format's brackets and separator but drops the
                // modifier, which GetNumberString has already put before each hex number;
                // "[D...D]" on 4864..5119 gives "[4864...5119]".
                return s_regexFormat.Replace(format, string.Format("${{prefix}}{0}${{seperator}}{1}${{suffix}}", startString.Replace("$", "$$"), endString.Replace("$", "$$")));
            }

            throw new NotSupportedException(string.Format("'{0}' is not a valid format", format));
        }

        /// <summary>
        /// "D" ignores the modifier; "x" and "X" pad to four hex digits after it, using
        /// DefaultHexPrefix when the format has none, so "0x(x-x)" on 4864..5119 gives
        /// "(0x1300-0x13ff)".
        /// </summary>
        private static string GetNumberString(ushort number, string modifier, string format)
        {
            modifier = string.IsNullOrEmpty(modifier) ? s_defaultHexPrefix : modifier;

            switch (format)
            {
                case "D":
                    return number.ToString();
                case "x":
                    return string.Format("{0}{1:x4}", modifier, number);
                case "X":
                    return string.Format("{0}{1:X4}", modifier, number);
            }

            throw new NotSupportedException("Only supported formats are x, X, D");
        }

        private string ToStringFromBestMatching()
        {
            if (this.IsMainGroupCompliant || this.IsMiddleGroupCompliant)
            {
                return this.ToString("E3");
            }

            return this.ToString(null);
        }

        /// <summary>
        /// The main-group test runs first, so a whole main group prints as "2" and a middle group
        /// as "2/3".
        /// </summary>
        private string ToStringFromE3()
        {
            if (this.IsMainGroupCompliant)
            {
                return this.MainGroupAddress.ToString();
            }

            if (this.IsMiddleGroupCompliant)
            {
                return string.Format("{0}/{1}", this.MainGroupAddress, this.MiddleGroupAddress);
            }

            throw new NotSupportedException(string.Format("{0}-{1} is neither main nor middle group compliant", this._start, this._end));
        }
        #endregion
    }
}
