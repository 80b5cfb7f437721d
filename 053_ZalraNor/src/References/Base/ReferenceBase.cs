/*
 * Binds one HAP characteristic to a ValueReference. It turns the current value into
 * HAPCharacteristic objects for reads and pushes changes to the parent device. Subclasses fix the
 * format, the type, the capability flags and the range. OnCreate builds the ValueReference,
 * OnStart subscribes to its PropertyChanged, and OnStop unsubscribes. Both characteristic builders
 * take their value from GetValue, which subclasses override to convert and clamp.
 */
using BOSCommon.Node.Object;
using BOSCommon.References;
using BOSCommon.Object.Attributes;
using ZalraNor.Devices.Base;
using ZalraNor.HAP;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using BOSCommon.References.Common;
using BOSCommon.Events;

namespace ZalraNor.References.Base
{
    [Serializable]
    public abstract class ReferenceBase : HostObject
    {

        #region Setting Infos
        /// <summary>
        /// Instance id written into every characteristic built here and passed to the device as the
        /// key for change reports.
        /// </summary>
        [SettingInfo(ReadOnly = true, Hidden = true)]
        public uint Iid { get; set; }

        /// <summary>
        /// The limits are set by subclass OnCreate and are only published or enforced when the
        /// matching Supports flag is true; the integer path truncates them.
        /// </summary>
        [SettingInfo(ReadOnly = true)]
        public double MinValue { get; set; }

        [SettingInfo(ReadOnly = true)]
        public double MaxValue { get; set; }

        [SettingInfo(ReadOnly = true)]
        public double StepValue { get; set; }

        #endregion

        #region HAP
        public abstract string Format { get; }
        public abstract string Type { get; }
        #endregion

        /// <summary>
        /// Source of the characteristic value; OnCreate replaces it with a new instance, and
        /// subclasses redeclare it to attach their setting attributes.
        /// </summary>
        public abstract ValueReference ValueReference { get; set; }

#pragma warning disable CS0114
        public abstract void SetValue(object value);
#pragma warning restore CS0114

        /// <summary>
        /// Casts Parent on every access, so the reference must sit under a HAPDevice when
        /// notifications are reported.
        /// </summary>
        protected HAPDevice Device => (HAPDevice)Parent;

        /// <summary>
        /// These flags decide the permissions list, which metadata is published, and whether values
        /// are clamped.
        /// </summary>
        protected abstract bool IsDouble { get; }
        protected abstract bool SupportsRead { get; }
        public abstract bool SupportsWrite { get; }
        protected abstract bool SupportsNotify { get; }
        protected abstract bool SupportsMinValue { get; }
        protected abstract bool SupportsMaxValue { get; }
        protected abstract bool SupportsStepValue { get; }

        /// <summary>
        /// Last notified value, used only for type "D4" to compare each change with the previous
        /// one.
        /// </summary>
        private int mLastValue;


        #region Generators
        protected ReferenceBase() { }
        protected ReferenceBase(SerializationInfo info, StreamingContext contex) : base(info, contex) { }

        #endregion
        #region Startup / Shutdown 
        /// <summary>
        /// Creates the ValueReference before subclasses run their own OnCreate, which sets the
        /// range after this base call.
        /// </summary>
        protected override void OnCreate()
        {
            base.OnCreate();
            ValueReference = new ValueReference();
        }

        protected override void OnStart()
        {
            base.OnStart();

            // Unsubscribed in OnStop; without that pairing a restart would register the handler
            // twice.
            ValueReference.PropertyChanged += PropertyChanged;

            // Seeds the last value from the starting value, so the first change for "D4" is
            // measured against it and not against zero.
            if (Type == "D4")
            {
                if (ValueReference.Value != null)
                {
                    mLastValue = (int)ValueReference.Value;
                }
            }
        }

        protected override void OnStop()
        {
            base.OnStop();
            ValueReference.PropertyChanged -= PropertyChanged;
        }
        #endregion



        /// <summary>
        /// Returns null for write-only characteristics; the base returns the raw stored value, and
        /// subclasses add conversion and clamping.
        /// </summary>
        public virtual object GetValue()
        {
            if (SupportsRead == false) { return null; }
            return ValueReference.Value;
        }

        /// <summary>
        /// A reference counts as set only when its ValueReference is neither empty nor in error;
        /// ToString and both builders rely on this.
        /// </summary>
        public virtual bool IsSet()
        {
            if (ValueReference.Empty || ValueReference.Error)
            {
                return false;
            }
            return true;
        }


        /// <summary>
        /// Builds the full description with id, type, permissions, format, value and any supported
        /// limits, or null when unset. IsDouble chooses between the double and int forms.
        /// </summary>
        public HAPCharacteristic GetCharacteristicData()
        {
            if (IsSet() == false)
            {
                return null;
            }

            if (IsDouble)
            {

                HAPCharacteristicDouble characteristicDouble = new()
                {
                    Iid = Iid,
                    Type = Type,
                    Permissions = GeneratePermissions(),
                    Format = Format
                };

                // Taken through the virtual GetValue, so subclass conversion and clamping apply.
                characteristicDouble.Value = GetValue();

                if (SupportsMinValue)
                {
                    characteristicDouble.MinValue = MinValue;
                }
                if (SupportsMaxValue)
                {
                    characteristicDouble.MaxValue = MaxValue;
                }
                if (SupportsStepValue)
                {
                    characteristicDouble.MinStep = StepValue;
                }

                return characteristicDouble;
            }
            else
            {

                HAPCharacteristicInt characteristicInt = new()
                {
                    Iid = Iid,
                    Type = Type,
                    Permissions = GeneratePermissions(),
                    Format = Format
                };

                characteristicInt.Value = GetValue();

                if (SupportsMinValue)
                {

                    // Limits are truncated toward zero, so a MinValue of -90.0 becomes -90 and a
                    // step of 0.5 would become 0.
                    characteristicInt.MinValue = DoubleToInt(MinValue);
                }
                if (SupportsMaxValue)
                {
                    characteristicInt.MaxValue = DoubleToInt(MaxValue);
                }
                if (SupportsStepValue)
                {
                    characteristicInt.MinStep = DoubleToInt(StepValue);
                }

                return characteristicInt;
            }

        }

        /// <summary>
        /// Builds the reply for one read request; when unset, the reply carries only aid, iid and a
        /// ResourceDoesNotExist status, with no value.
        /// </summary>
        public HAPCharacteristic GetCharacteristics(uint aid, uint iid, bool includeMeta, bool includePerms, bool includeType)
        {
            if (IsSet() == false)
            {
                return new HAPCharacteristicInt()
                {
                    Aid = aid,
                    Iid = iid,
                    Status = HAP.HAPStatus.ResourceDoesNotExist
                };
            }

            // Only includeMeta decides whether limits are filled; format, permissions and type are
            // added separately below.
            HAPCharacteristic characteristics = PopulateCharacteristics(includeMeta);

            characteristics.Aid = aid;
            characteristics.Iid = iid;
            characteristics.Status = HAP.HAPStatus.Success;
            // The value is always included on success, whatever options were requested.
            characteristics.Value = GetValue();

            if (includeMeta)
            {
                characteristics.Format = Format;
            }
            if (includePerms)
            {
                characteristics.Permissions = GeneratePermissions();
            }
            if (includeType)
            {
                characteristics.Type = Type;
            }

            return characteristics;
        }

        public override string ToString()
        {
            if (IsSet())
            {
                return "[Set]";
            }
            else
            {
                return "[Empty]";
            }
        }

        /// <summary>
        /// Permissions are added in the fixed order read, write, events, and only for supported
        /// capabilities.
        /// </summary>
        protected string[] GeneratePermissions()
        {
            var permissions = new List<string>();
            if (SupportsRead) { permissions.Add(HAP.HAPCharacteristic.Permission.PairedRead); }
            if (SupportsWrite) { permissions.Add(HAP.HAPCharacteristic.Permission.PairedWrite); }
            if (SupportsNotify) { permissions.Add(HAP.HAPCharacteristic.Permission.Events); }

            return permissions.ToArray();
        }

        /// <summary>
        /// Ignores the value it receives and re-reads it through GetValue, so conversion, inversion
        /// and clamping match what a read would return.
        /// </summary>
        protected void PropertyChanged(string deviceName, string propertyName, object value)
        {
            if (SupportsNotify == false) { return; }
            value = GetValue();
            // For type "D4", a decrease of 1 or 2 to a nonzero value is not reported: from 10 to 9
            // nothing is sent, while 10 to 0, 10 to 7 or any increase is reported. The last value
            // is updated either way.
            if(Type == "D4")
            {
                int _iValue = (int)value;
                int _valueDelta = mLastValue - _iValue;
                mLastValue = _iValue;

                if (_valueDelta > 0 && _valueDelta < 3 && _iValue != 0)
                {
                    return;
                }

            }

            // Clamps again before reporting when a limit is supported; the cast requires GetValue
            // to return a double for double references and an int otherwise.
            if (SupportsMinValue == true || SupportsMaxValue == true)
            {
                if (IsDouble)
                {
                    double dValue = ValidateDoubleValue((double)value);
                    Device.ReportPropertyChanged(Iid, dValue);
                }
                else
                {
                    int iValue = ValidateIntValue((int)value);
                    Device.ReportPropertyChanged(Iid, iValue);
                }

            }
            else
            {
                Device.ReportPropertyChanged(Iid, value);
            }


        }

        /// <summary>
        /// Clamps to whichever limits are supported, so with range 0 to 100 an input of 120 gives
        /// 100 and -5 gives 0.
        /// </summary>
        protected int ValidateIntValue(int value)
        {
            if(SupportsMinValue == true)
            {
                if(value < MinValue)
        {
                    value = DoubleToInt(MinValue);
                }
            }

            if (SupportsMaxValue == true)
            {
                if (value > MaxValue)
                {
                    value = DoubleToInt(MaxValue);
                }
            }

            return value;
        }

        protected double ValidateDoubleValue(double value)
        {
            if (SupportsMinValue == true)
            {
                if (value < MinValue)
                {
                    value = MinValue;
                }
            }

            if (SupportsMaxValue == true)
            {
                if (value > MaxValue)
                {
                    value = MaxValue;
                }
            }

            return value;
        }

        /// <summary>
        /// The cast truncates toward zero, so 2.9 gives 2 and -2.9 gives -2.
        /// </summary>
        private int DoubleToInt(double value)
        {
            return (int)value;
        }

        /// <summary>
        /// Creates the characteristic shell for GetCharacteristics, with limits only when metadata
        /// is requested.
        /// </summary>
        private HAPCharacteristic PopulateCharacteristics(bool includeMeta)
        {
            if (includeMeta)
            {
                if (IsDouble)
                {
                    HAPCharacteristicDouble characteristicDouble = new();

                    if (SupportsMinValue)
                    {
                        characteristicDouble.MinValue = MinValue;
                    }
                    if (SupportsMaxValue)
                    {
                        characteristicDouble.MaxValue = MaxValue;
                    }
                    if (SupportsStepValue)
                    {
                        characteristicDouble.MinStep = StepValue;
                    }

                    return characteristicDouble;
                }
                else
                {

                    HAPCharacteristicInt characteristicInt = new();

                    if (SupportsMinValue)
                    {

                        characteristicInt.MinValue = DoubleToInt(MinValue);
                    }
                    if (SupportsMaxValue)
                    {
                        characteristicInt.MaxValue = DoubleToInt(MaxValue);
                    }
                    if (SupportsStepValue)
                    {
                        characteristicInt.MinStep = DoubleToInt(StepValue);
                    }

                    return characteristicInt;
                }
            }
            else
            {
                // Without metadata the int form is used even for double references, because only
                // the shared fields and the value are filled in afterwards.
                return new HAPCharacteristicInt();
            }
        }


    }
}
