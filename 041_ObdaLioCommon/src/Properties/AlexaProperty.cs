/*
 * Converts the raw Value held by AlexaPropertyBase into the forms used for Alexa property states.
 * Each [Serializable] subclass pairs a parameterless constructor with a serialization constructor
 * that forwards to the base, and overrides GetValue. Booleans become enum-name strings such as ON
 * or LOCKED, numbers become an int or a temperature object, an RGB string becomes an HSB
 * AlexaColor, and a BOSEnum becomes its current name. The cast-based conversions throw on a null
 * Value, while the Convert-based ones map null to false, 0 or an empty string.
 */
using BOSCommon.ValueTypes;

namespace ObdaLio.Common.Properties
{
    #region AlexaBooleanProperty

    [Serializable]
    public class AlexaBooleanProperty : Common.AlexaPropertyBase
    {
        public AlexaBooleanProperty()
        {
        }

        /// <summary>
        /// Forwards to the base serialization constructor; the (SerializationInfo,
        /// StreamingContext) signature is what ISerializable-based deserialization looks for, and
        /// each class below repeats it.
        /// </summary>
        public AlexaBooleanProperty(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext contex) : base(info, contex)
        {
        }

        public override object GetValue()
        {
            // Convert.ToBoolean accepts a bool, a number (nonzero is true) or a "True"/"False"
            // string, and maps null to false.
            return Convert.ToBoolean(Value);
        }
    }

    #endregion AlexaBooleanProperty

    #region AlexaEnumProperty

    [Serializable]
    public class AlexaBOSEnumProperty : Common.AlexaPropertyBase
    {
        public AlexaBOSEnumProperty()
        {
        }

        public AlexaBOSEnumProperty(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext contex) : base(info, contex)
        {
        }

        // Returns the current name of the NORSAVAN enum.
        public override object GetValue()
        {
            // Value must be a BOSEnum; if Value is null, the cast gives null and the GetName call
            // throws.
            return ((BOSCommon.ValueTypes.BOSEnum)Value).GetName();
        }

        /// <summary>
        /// Uppercases each status text and keeps those found in validValues, in the enum's order.
        /// For example, texts Cool, Heat, Eco with validValues [COOL, HEAT] give COOL and HEAT. The
        /// match is case-sensitive, so validValues must already be uppercase, and a repeated text
        /// yields a repeated entry.
        /// </summary>
        public List<AlexaSupportedProperty> GetEnumValues(List<string> validValues)
        {
            List<AlexaSupportedProperty> ret = new List<AlexaSupportedProperty>();

            foreach (string enumValue in GetEnumStringList())
            {
                var item = enumValue.ToUpper();

                if (validValues.Contains(item))
                {
                    ret.Add(new AlexaSupportedProperty { Name = item });
                }
            }

            return ret;
        }

        /// <summary>
        /// Returns the status texts unchanged, without the uppercasing that GetEnumValues applies.
        /// </summary>
        public List<string> GetEnumList()
        {
            return GetEnumStringList();
        }

        private List<string> GetEnumStringList()
        {
            List<string> ret = new List<string>();

            foreach (var status in ((BOSEnum)Value).StatusValues)
            {
                var value = status.Text;
                ret.Add(value);
            }

            return ret;
        }
    }

    #endregion AlexaEnumProperty

    #region AlexaColorProperty

    [Serializable]
    public class AlexaColorProperty : Common.AlexaPropertyBase
    {
        public AlexaColorProperty()
        {
        }

        public AlexaColorProperty(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext contex) : base(info, contex)
        {
        }

        public override object GetValue()
        {
            // Expects at least four ';'-separated fields: the first is skipped and fields 1 to 3
            // are red, green and blue. Fewer fields throw IndexOutOfRangeException, and a
            // non-numeric component or one outside 0 to 255 throws from Convert.ToByte.
            var parts = Value.ToString().Split(';');

            var red = Convert.ToByte(parts[1]);
            var green = Convert.ToByte(parts[2]);
            var blue = Convert.ToByte(parts[3]);

            // Helpers.RGBColor does the HSB conversion; its result is copied into an AlexaColor so
            // it serializes with the hue/saturation/brightness keys.
            var color = new Helpers.RGBColor(red, green, blue);
            var hsb = color.GetHSB();
            return new AlexaColor { Hue = hsb.Hue, Saturation = hsb.Saturation, Brightness = hsb.Brightness };
        }
    }

    #endregion AlexaColorProperty

    #region AlexaConnectivityProperty

    [Serializable]
    public class AlexaConnectivityProperty : Common.AlexaPropertyBase
    {
        public AlexaConnectivityProperty()
        {
        }

        public AlexaConnectivityProperty(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext contex) : base(info, contex)
        {
        }

        public override object GetValue()
        {
            // Starts from UNREACHABLE and switches to OK only when Value is true, then wraps the
            // string in AlexaValue, giving {"value":"OK"}. The unboxing requires Value to be a
            // bool.
            var alexaConnectivityValue = Enums.AlexaConnectivityEnum.UNREACHABLE.ToString();

            if ((bool)Value)
            {
                alexaConnectivityValue = Enums.AlexaConnectivityEnum.OK.ToString();
            }

            return new AlexaValue { Value = alexaConnectivityValue };
        }
    }

    #endregion AlexaConnectivityProperty

    #region AlexaDetectionStateProperty

    [Serializable]
    public class AlexaDetectionStateProperty : Common.AlexaPropertyBase
    {
        public AlexaDetectionStateProperty()
        {
        }

        public AlexaDetectionStateProperty(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext contex) : base(info, contex)
        {
        }

        public override object GetValue()
        {
            // The mapping is the reverse of AlexaEventDetectionProperty: a true Value reports
            // NOT_DETECTED and false reports DETECTED.
            var alexaValue = Enums.AlexaDetectionStateEnum.DETECTED.ToString();

            if ((bool)Value)
            {
                alexaValue = Enums.AlexaDetectionStateEnum.NOT_DETECTED.ToString();
            }

            return alexaValue;
        }
    }

    #endregion AlexaDetectionStateProperty

    #region AlexaEventDetectionProperty

    [Serializable]
    public class AlexaEventDetectionProperty : Common.AlexaPropertyBase
    {
        public AlexaEventDetectionProperty()
        {
        }

        public AlexaEventDetectionProperty(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext contex) : base(info, contex)
        {
        }

        public override object GetValue()
        {
            // True reports DETECTED and false NOT_DETECTED; the result is a bare string, not
            // wrapped in AlexaValue.
            var alexaValue = Enums.AlexaDetectionStateEnum.NOT_DETECTED.ToString();

            if ((bool)Value)
            {
                alexaValue = Enums.AlexaDetectionStateEnum.DETECTED.ToString();
            }

            return alexaValue;
        }
    }

    #endregion AlexaEventDetectionProperty

    #region AlexaIntegerProperty

    [Serializable]
    public class AlexaIntegerProperty : Common.AlexaPropertyBase
    {
        public AlexaIntegerProperty()
        {
        }

        public AlexaIntegerProperty(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext contex) : base(info, contex)
        {
        }

        public override object GetValue()
        {
            // Goes through double so that numeric strings and fractional values are accepted, then
            // the cast truncates toward zero: 21.7 becomes 21 and -2.9 becomes -2.
            return (int)Convert.ToDouble(Value);
        }
    }

    #endregion AlexaIntegerProperty

    #region AlexaLockStateProperty

    [Serializable]
    public class AlexaLockStateProperty : Common.AlexaPropertyBase
    {
        public AlexaLockStateProperty()
        {
        }

        public AlexaLockStateProperty(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext contex) : base(info, contex)
        {
        }

        public override object GetValue()
        {
            // True means LOCKED and false means UNLOCKED; the unboxing requires a bool Value.
            var alexaValue = Enums.AlexaLockStateEnum.UNLOCKED.ToString();

            if ((bool)Value)
            {
                alexaValue = Enums.AlexaLockStateEnum.LOCKED.ToString();
            }

            return alexaValue;
        }
    }

    #endregion AlexaLockStateProperty

    #region AlexaPowerStateProperty

    [Serializable]
    public class AlexaPowerStateProperty : Common.AlexaPropertyBase
    {
        public AlexaPowerStateProperty()
        {
        }

        public AlexaPowerStateProperty(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext contex) : base(info, contex)
        {
        }

        public override object GetValue()
        {
            // True means ON and false means OFF; the unboxing requires a bool Value.
            var alexaValue = Enums.AlexaPowerStateEnum.OFF.ToString();

            if ((bool)Value)
            {
                alexaValue = Enums.AlexaPowerStateEnum.ON.ToString();
            }

            return alexaValue;
        }
    }

    #endregion AlexaPowerStateProperty

    #region AlexaStringProperty

    [Serializable]
    public class AlexaStringProperty : Common.AlexaPropertyBase
    {
        public AlexaStringProperty()
        {
        }

        public AlexaStringProperty(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext contex) : base(info, contex)
        {
        }

        public override object GetValue()
        {
            // Null becomes an empty string; any other value uses its string conversion.
            return Convert.ToString(Value);
        }
    }

    #endregion AlexaStringProperty

    #region AlexaTemperatureProperty

    [Serializable]
    public class AlexaTemperatureProperty : Common.AlexaPropertyBase
    {
        public AlexaTemperatureProperty()
        {
        }

        public AlexaTemperatureProperty(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext contex) : base(info, contex)
        {
        }

        public override object GetValue()
        {
            // Only Value is set, so Scale stays null and the result carries no unit unless a
            // caller sets one afterwards.
            return new AlexaTemperatureValue { Value = Convert.ToDouble(Value) };
        }
    }

    #endregion AlexaTemperatureProperty
}
