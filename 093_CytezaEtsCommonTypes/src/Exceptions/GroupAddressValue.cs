/*
 * Defines a 16-bit group address value and a small formatted-message exception. Text input is
 * trimmed and then tried in a fixed order: plain decimal, hexadecimal with a prefix, two-level
 * main/sub, and then three-level main/middle/sub. The parts are packed into one ushort: main in
 * bits 11 to 15, middle in bits 8 to 10 and sub in the low bits. Three regexes are built once, and
 * the hex regex is rebuilt whenever the shared DefaultHexPrefix changes, so that setting affects
 * parsing for every caller. Address zero is never accepted by the public constructors, so it
 * serves as the Empty marker that TryParse tests against.
 */
namespace Cyteza.Ets.Common.Types.Exceptions
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Resources;
    using System.Text.RegularExpressions;

    /// <summary>
    /// The message is built with string.Format at construction, so a format string whose
    /// placeholders do not match the argument count throws FormatException before the exception
    /// exists.
    /// </summary>
    public class ErrorMessageNotFoundException : Exception
    {
        public ErrorMessageNotFoundException(string formatString, params object[] arguments)
            : base(string.Format(formatString, arguments))
        {
        }

    }

}

namespace Cyteza.Ets.Common.Types
{
    using System;
    using System.Globalization;
    using System.Text.RegularExpressions;

    /// <summary>
    /// Ordering, equality and hashing all use only the packed ushort, so values from different
    /// input styles that decode to the same number are equal.
    /// </summary>
    public struct GroupAddressValue : IEquatable<GroupAddressValue>, IFormattable
    {
        #region Fields

        /// <summary>
        /// Packed address, for example 3/2/10 is stored as 6666; zero only occurs in the default
        /// value.
        /// </summary>
        private readonly ushort _address;
        /// <summary>
        /// Not readonly because UpdateHexRegex replaces it when the prefix changes.
        /// </summary>
        private static Regex s_regexHexInput;
        private static readonly Regex s_regexTwoLevelInput;
        private static readonly Regex s_regexThreeLevelInput;
        private static readonly Regex s_regexPrefix;
        private static char s_defaultHexPrefix = '$';
        private static string s_defaultFormatProvider = "G1";

        #endregion

        /// <summary>
        /// Static field initializers run before this body, so s_defaultHexPrefix already holds '$'
        /// when UpdateHexRegex builds the first hex pattern.
        /// </summary>
        static GroupAddressValue()
        {
            // Parts are decimal digit runs separated by one or more characters from a set such as
            // whitespace, slash, underscore, comma, hyphen or semicolon, so "3/1034" and "3 -
            // 1034" both match; ranges are checked later, not here.
            s_regexTwoLevelInput = new Regex(@"^(?<main>\d+)[\s|\x2f|\x5f|,|\x2d|;|\x09]+(?<sub>\d+)$", RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.CultureInvariant);

            s_regexThreeLevelInput = new Regex(@"^(?<main>\d+)[\s|\x2f|\x5f|,|\x2d|;|\x09]+(?<middle>\d+)[\s|\x2f|\x5f|,|\x2d|;|\x09]+(?<sub>\d+)$", RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.CultureInvariant);

            // Accepts exactly one character, a letter or one of the listed punctuation marks;
            // digits are absent, so a prefix cannot be confused with the hex digits that follow.
            s_regexPrefix = new Regex(@"^([a-zA-Z\@\<\>{}_\[\]\(\)/=\!\?#*\-+.,;:&%\$\\\)\(])$", RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.CultureInvariant);

            UpdateHexRegex();
        }

        /// <summary>
        /// The pattern always accepts "0x" and "$" plus the current prefix, written as a two-digit
        /// hex escape of its code, then one or more hex digits captured as "hex"; IgnoreCase also
        /// lets "0X" through.
        /// </summary>
        private static void UpdateHexRegex() => s_regexHexInput = new Regex($@"^(0x|\x24|\x{(int)s_defaultHexPrefix:X2})(?<hex>[0-9A-Fa-f]+)$", RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.CultureInvariant);

        public static char DefaultHexPrefix
        {
            get { return s_defaultHexPrefix; }
            // Invalid characters throw before any state changes, and the regex is rebuilt only on
            // a real change, which avoids recompiling it.
            set
            {
                if (!IsValidPrefix(value))
                {
                    throw new ArgumentException($@"The given char {value} is invalid");
                }
                if (value != s_defaultHexPrefix)
                {
                    s_defaultHexPrefix = value;
                    UpdateHexRegex();
                }
            }
        }

        #region Properties

        public ushort Address
        {
            get { return _address; }
        }

        /// <summary>
        /// Top five bits; for 6666 this is 6666 &gt;&gt; 11 = 3.
        /// </summary>
        public ushort MainGroupAddress
        {
            get { return (ushort)((_address >> 11) & 0x1f); }
        }

        /// <summary>
        /// Bits 8 to 10; for 6666, 6666 &gt;&gt; 8 = 26 and 26 &amp; 7 = 2.
        /// </summary>
        public ushort MiddleGroupAddress
        {
            get { return (ushort)((_address>>8) & 0x07); }
        }

        /// <summary>
        /// Low eleven bits used by two-level notation; for 6666 this is 522, giving "3/522".
        /// </summary>
        public ushort TwoLevelSubGroupAddress
        {
            get { return (ushort)(_address & 0x07ff); }
        }

        /// <summary>
        /// Low eight bits used by three-level notation; for 6666 this is 10, giving "3/2/10".
        /// </summary>
        public ushort ThreeLevelSubGroupAddress
        {
            get { return (ushort)(_address & 0x00ff); }
        }

        public string TwoLevelString
        {
            get { return ToString("G2"); }
        }

        public string ThreeLevelString
        {
            get { return ToString("G3"); }
        }

        public string NumericString
        {
            get { return ToString("G1"); }
        }

        /// <summary>
        /// Both bounds are inclusive, and when start is greater than end the result is always
        /// false.
        /// </summary>
        public bool IsInRange(ushort start, ushort end)
        {
            return (_address >= start && _address <= end);
        }

        public string LowerCaseHexString
        {
            get { return ToString("x"); }
        }
        public string UpperCaseHexString
        {
            get { return ToString("X"); }
        }

        #endregion
        #region Constructor

        public GroupAddressValue(ushort address)
        {
            ValidateAddressRange(address);
            _address = address;
        }

        private static void ValidateAddressRange(ushort address)
        {
            if (address == 0 || address > ushort.MaxValue)
            {
                throw new ArgumentOutOfRangeException("address", string.Format("The address must be in range of 1...{0}", ushort.MaxValue));
            }
        }

        /// <summary>
        /// Each part is checked against its bit width before packing, so no part can spill into the
        /// neighbouring field.
        /// </summary>
        public GroupAddressValue(ushort mainPart, ushort middlePart, ushort subPart)
        {
            if (mainPart > 0x1f)
            {
                throw new ArgumentOutOfRangeException("mainPart", "main must be in range of 0...15");
            }
            if (middlePart > 0x7)
            {
                throw new ArgumentOutOfRangeException("middlePart", "middle must be in range of 0...7");
            }
            if (subPart > 0xff)
            {
                throw new ArgumentOutOfRangeException("subPart", "sub must be in range of 0...255");
            }
            // Example: 1/0/0 packs to 1 << 11 = 2048, while 0/0/0 packs to zero and is rejected
            // below.
            _address = (ushort)((mainPart << 11) | (middlePart << 8) | subPart);
            if (_address == 0)
            {
                throw new ArgumentOutOfRangeException("subPart", "main/middle/sub result in group address 0");
            }
        }

        public GroupAddressValue(ushort mainPart, ushort subPart)
        {
            if (mainPart > 0x1f)
            {
                throw new ArgumentOutOfRangeException("mainPart", "main must be in range of 0...15");
            }
            if (subPart > 0x7ff)
            {
                throw new ArgumentOutOfRangeException("subPart", "sub must be in range of 0...2047");
            }
            // Example: main 3, sub 1034 gives 6144 | 1034 = 7178.
            _address = (ushort)((mainPart << 11) | subPart);
            if (_address == 0)
            {
                throw new ArgumentOutOfRangeException("subPart", "main/sub result in group address 0");
            }
        }

        public GroupAddressValue(string addressString)
            : this(addressString, true)
        {
        }

        /// <summary>
        /// With withErrorException false, nothing is thrown for unrecognised text or out-of-range
        /// parts; the address stays zero, which TryParse reads as failure. With true, unrecognised
        /// text throws here and any zero result is rejected by ValidateAddressRange.
        /// </summary>
        private GroupAddressValue(string addressString, bool withErrorException)
        {
            addressString = addressString.Trim();
            _address = 0;
            // Decimal is tried first, so "10" always means ten; hex input needs a prefix to be
            // read as hex.
            if (!ushort.TryParse(addressString, out ushort address))
            {
                if (s_regexHexInput.IsMatch(addressString))
                {
                    // Only the digits after the prefix are converted; "$1A0A" gives 6666.
                    ushort.TryParse(s_regexHexInput.Match(addressString).Groups["hex"].Value, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out address);
                }
                else if (s_regexTwoLevelInput.IsMatch(addressString))
                {
                    var match = s_regexTwoLevelInput.Match(addressString);
                    if (ushort.TryParse(match.Groups["main"].Value, out ushort main))
                    {
                        if (main <= 0x1f)
                        {
                            if (ushort.TryParse(match.Groups["sub"].Value, out ushort sub))
                            {
                                if (sub <= 0x7ff)
                                {
                                    // A part out of range leaves address at zero instead of
                                    // throwing, so the failure is reported in one place after the
                                    // branches.
                                    address = (ushort)((main << 11) | sub);
                                }
                            }
                        }
                    }
                }
                else if (s_regexThreeLevelInput.IsMatch(addressString))
                {
                    var match = s_regexThreeLevelInput.Match(addressString);
                    if (ushort.TryParse(match.Groups["main"].Value, out ushort main))
                    {
                        if (main <= 0x1f)
                        {
                            if (ushort.TryParse(match.Groups["middle"].Value, out ushort middle))
                            {
                                if (middle <= 0x7)
                                {
                                    if (ushort.TryParse(match.Groups["sub"].Value, out ushort sub))
                                    {
                                        if (sub <= 0xff)
                                        {
                                            address = (ushort)((main << 11) | (middle << 8) | sub);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else if (withErrorException)
                {
                    throw new ArgumentOutOfRangeException("addressString", string.Format("The given string '{0}' is not valid", addressString));
                }
            }
            // Also rejects a decimal "0" and any matched text whose parts decoded to nothing.
            if (withErrorException)
            {
                ValidateAddressRange(address);
            }
            _address = address;
        }
        #endregion

        /// <summary>
        /// The default struct, with address zero, which no public constructor can produce.
        /// </summary>
        public static GroupAddressValue Empty => new GroupAddressValue();

        public static string DefaultFormatProvider
        {
            get { return s_defaultFormatProvider; }
            // Formatting a sample address first makes an unsupported format throw
            // ArgumentException before it is stored; null passes because ToString(null) is valid.
            set
            {
                var sampleAddress = new GroupAddressValue(1);
                sampleAddress.ToString(value);
                s_defaultFormatProvider = value;
            }
        }

        /// <summary>
        /// Success is judged only by a non-zero result, so the out value is Empty on every failure.
        /// </summary>
        public static bool TryParse(string addressString, out GroupAddressValue result)
        {
            result = new GroupAddressValue(addressString, false);
            return !result.Equals(Empty);
        }

        #region IEquatable<GroupAddressValue> Members

        public bool Equals(GroupAddressValue other)
        {
            return other._address == _address;
        }

        #endregion

        #region Overrides of ValueType

        /// <summary>
        /// Only a boxed GroupAddressValue can compare equal; other types and null give false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            return obj.GetType() == typeof(GroupAddressValue) && Equals((GroupAddressValue)obj);
        }

        public override int GetHashCode()
        {
            return _address.GetHashCode();
        }

        #endregion

        /// <summary>
        /// The provider is ignored and the same format codes apply as in ToString(string).
        /// </summary>
        public string ToString(string format, IFormatProvider formatProvider)
        {
            return ToString(format);
        }

        #region Operators

        /// <summary>
        /// The ordering operators compare the packed numbers, so 1/0/0 (2048) sorts after 0/7/255
        /// (2047).
        /// </summary>
        public static bool operator >=(GroupAddressValue left, GroupAddressValue right)
        {
            return (left._address >= right._address);
        }

        public static bool operator <=(GroupAddressValue left, GroupAddressValue right)
        {
            return (left._address <= right._address);
        }

        public static bool operator >(GroupAddressValue left, GroupAddressValue right)
        {
            return (left._address > right._address);
        }

        public static bool operator <(GroupAddressValue left, GroupAddressValue right)
        {
            return (left._address < right._address);
        }

        public static bool operator ==(GroupAddressValue left, GroupAddressValue right)
        {
            return left.Equals(right);

        }

        public static bool operator !=(GroupAddressValue left, GroupAddressValue right)
        {
            return !(left.Equals(right));
        }
        #endregion

        public static GroupAddressValue Parse(string addressString)
            => new GroupAddressValue(addressString);

        /// <summary>
        /// Same text as the "G1" format.
        /// </summary>
        public override string ToString() => _address.ToString();

        /// <summary>
        /// Checks only the shape of the text; "3/9999" matches even though its sub part is too
        /// large for a constructor.
        /// </summary>
        public bool IsTwoLevelGroupAddressString(string addressString) => s_regexTwoLevelInput.IsMatch(addressString.Trim());

        private static bool IsValidPrefix(char prefix) => s_regexPrefix.IsMatch(new string(prefix, 1));

        public bool IsThreeLevelGroupAddressString(string addressString) => s_regexThreeLevelInput.IsMatch(addressString.Trim());

        /// <summary>
        /// Supported codes are null, G1, G2, G3, X and x; anything else throws ArgumentException.
        /// For 6666, X gives "1A0A" and x gives "1a0a", always padded to four digits.
        /// </summary>
        public string ToString(string format)
        {
            switch (format)
            {
                case null:
                    {
                        return ToString();
                    }
                case "G3":
                    {
                        // Shifting right by eleven needs no mask, because a ushort has only five
                        // bits above bit 10.
                        return string.Format(@"{0}/{1}/{2}", _address >> 11, (_address >> 8) & 0x7, _address & 0xff);
                    }
                case "G2":
                    {
                        return string.Format(@"{0}/{1}", _address >> 11, _address & 0x07ff);
                    }
                case "G1":
                    {
                        return string.Format(@"{0}", _address);
                    }
                case "X":
                    {
                        return string.Format(@"{0:X4}", _address);
                    }
                case "x":
                    {
                        return string.Format(@"{0:x4}", _address);
                    }
                default:
                    {
                        throw new ArgumentException(string.Format(@"The format string '{0}' is not valid", format));
                    }
            }
        }
    }
}
