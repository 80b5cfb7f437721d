/*
 * Exposes an energy-storage device to the assistant's EnergyStorage trait. GetAttributes publishes
 * the trait name and fixed settings: the query-only flag, an optional distance unit and
 * rechargeability. GetStates reads the linked references into state entries. FulfillCommand writes
 * the Charge command's value to ChargeReference. All of this is gated by IsSet, which treats the
 * trait as configured only when DescriptiveCapacityRemaining is linked, and OnStart and OnStop
 * attach and detach the base PropertyChanged handler on the readable references, so the two must
 * stay paired.
 */
using System;
using System.Collections.Generic;
using BOSCommon.Helpers;
using BOSCommon.Object.Attributes;
using SollaRex.Common.Enums;
using SollaRex.Common.Data;
using SollaRex.Common.Attributes;
using System.Runtime.Serialization;
using SollaRex.Common.References;
using Newtonsoft.Json.Linq;

namespace SollaRex.Common.Traits
{
    [Serializable()]
    public class EnergyStorageTrait : TraitBase
    {
        /// <summary>
        /// Every reference starts as a new, unlinked holder, so the Empty checks and the event
        /// wiring in OnStart never meet a null. IsRechargeable defaults to true, and the distance
        /// unit defaults to None, which keeps it out of the attributes.
        /// </summary>
        public EnergyStorageTrait() : base()
        {
            QueryOnlyEnergyStorage = false;
            EnergyStorageDistanceUnitForUX = DistanceEnum.None;
            IsRechargeable = true;
            DescriptiveCapacityRemaining = new GoogleValueBOSEnum();
            CapacityRemainingReference = new GoogleValueInteger();
            CapacityUntilFullReference = new GoogleValueInteger();
            IsChargingReference = new GoogleValueBoolean();
            IsPluggedInReference = new GoogleValueBoolean();
            ChargeReference = new GoogleValueBoolean();
        }

        /// <summary>
        /// Serialization constructor. It passes info and context to the base and assigns no
        /// defaults itself.
        /// </summary>
        public EnergyStorageTrait(SerializationInfo info, StreamingContext contex) : base(info, contex)
        {
        }

        /// <summary>
        /// True if this device only supports queries about the stored energy levels
        /// and does not support starting and stopping charging.
        /// </summary>
        [SettingInfo(DisplayName = "Query Only Energy Storage", Description = "True if this device only supports queries about the stored energy levels and does not support starting and stopping charging.")]
        public bool QueryOnlyEnergyStorage { get; set; }

        /// <summary>
        /// None means no unit was chosen; any other value is sent as its enum description.
        /// </summary>
        [SettingInfo(DisplayName = "Energy Storage Distance Unit")]
        public DistanceEnum EnergyStorageDistanceUnitForUX { get; set; }

        /// <summary>
        /// Set to true if this device is rechargeable.
        /// </summary>
        [SettingInfo(DisplayName = "Rechargeable", Description = "Set to true if this device is rechargeable.")]
        public bool IsRechargeable { get; set; }

        /// <summary>
        /// True to start charging, false to stop charging.
        /// This is necessary if Rechargeable is set to True.
        /// </summary>
        [SettingInfo(DisplayName = "Charge", Description = "True to start charging, false to stop charging. This is necessary if Rechargeable is set to True.", ObjectReferenceTypeFilter = "System.Boolean, System.Private.CoreLib")]
        public GoogleValueBoolean ChargeReference { get; set; }

        /// <summary>
        /// A qualitative description of the energy capacity level.
        /// Note this is for when there's no numeric capacity data. If numeric capacity
        /// data is also available, it will be preferred over descriptive when possible.
        /// Supported values: CRITICALLY_LOW, LOW, MEDIUM, HIGH, FULL
        /// </summary>
        [SettingInfo(DisplayName = "Descriptive Capacity Remaining", Description = "A qualitative description of the energy capacity level. Note this is for when there's no numeric capacity data. If numeric capacity data is also available, it will be preferred over descriptive when possible. Supported values: CRITICALLY_LOW, LOW, MEDIUM, HIGH, FULL", ObjectReferenceTypeFilter = "BOSCommon.ValueTypes.BOSEnum, BOSCommon")]
        public GoogleValueBOSEnum DescriptiveCapacityRemaining { get; set; }

        /// <summary>
        /// [Optional] Information on the energy capacity the device currently holds.
        /// </summary>
        [SettingInfo(DisplayName = "Capacity Remaining", Category = "Optional", Description = "[Optional] Information on the energy capacity the device currently holds.", ObjectReferenceTypeFilter = "System.Int32, System.Private.CoreLib; System.Double, System.Private.CoreLib")]
        public GoogleValueInteger CapacityRemainingReference { get; set; }

        /// <summary>
        /// [Optional] Information on the capacity until the device is fully charged.
        /// </summary>
        [SettingInfo(DisplayName = "Capacity Until Full", Category = "Optional", Description = "[Optional] Information on the capacity until the device is fully charged.", ObjectReferenceTypeFilter = "System.Int32, System.Private.CoreLib; System.Double, System.Private.CoreLib")]
        public GoogleValueInteger CapacityUntilFullReference { get; set; }

        /// <summary>
        /// Shared by both capacity states. Its enum description becomes the unit of each reported
        /// capacity, so remaining and until-full always carry the same unit.
        /// </summary>
        [SettingInfo(DisplayName = "Capacity Units", Category = "Optional")]
        public EnergyCapacityUnits CapacityUnits { get; set; }

        /// <summary>
        /// [Optional] Whether the device is currently charging.
        /// </summary>
        [SettingInfo(DisplayName = "Charging", Category = "Optional", Description = "[Optional] Whether the device is currently charging.", ObjectReferenceTypeFilter = "System.Boolean, System.Private.CoreLib")]
        public GoogleValueBoolean IsChargingReference { get; set; }

        /// <summary>
        /// [Optional] Whether the device is currently plugged in.
        /// The device can be plugged in, but not actively charging.
        /// </summary>
        [SettingInfo(DisplayName = "Plugged In", Category = "Optional", Description = "[Optional] Whether the device is currently plugged in. The device can be plugged in, but not actively charging.", ObjectReferenceTypeFilter = "System.Boolean, System.Private.CoreLib")]
        public GoogleValueBoolean IsPluggedInReference { get; set; }

        /// <summary>
        /// Subscribes the base PropertyChanged handler to each state reference. ChargeReference is
        /// not among them, because here it is only written by FulfillCommand.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();
            DescriptiveCapacityRemaining.PropertyChanged += PropertyChanged;
            CapacityRemainingReference.PropertyChanged += PropertyChanged;
            CapacityUntilFullReference.PropertyChanged += PropertyChanged;
            IsChargingReference.PropertyChanged += PropertyChanged;
            IsPluggedInReference.PropertyChanged += PropertyChanged;
        }

        /// <summary>
        /// Removes exactly the handlers added in OnStart. Adding a reference to one method but not
        /// the other leaves a subscription behind after the trait stops.
        /// </summary>
        protected override void OnStop()
        {
            base.OnStop();
            DescriptiveCapacityRemaining.PropertyChanged -= PropertyChanged;
            CapacityRemainingReference.PropertyChanged -= PropertyChanged;
            CapacityUntilFullReference.PropertyChanged -= PropertyChanged;
            IsChargingReference.PropertyChanged -= PropertyChanged;
            IsPluggedInReference.PropertyChanged -= PropertyChanged;
        }

        #region Google
        /// <summary>
        /// Adds nothing when IsSet is false, so an unconfigured trait is absent from the device
        /// description entirely. Once the trait is set, queryOnlyEnergyStorage and isRechargeable
        /// are always sent, even when they hold their default values.
        /// </summary>
        public override void GetAttributes(GoogleDevice device)
        {
            if (!IsSet())
                return;

            device.Traits.Add("action.devices.traits.EnergyStorage");

            device.AddAttribute("queryOnlyEnergyStorage", JToken.FromObject(QueryOnlyEnergyStorage));

            if (EnergyStorageDistanceUnitForUX != DistanceEnum.None)
                device.AddAttribute("energyStorageDistanceUnitForUX", JToken.FromObject(EnergyStorageDistanceUnitForUX.GetEnumDescription()));

            device.AddAttribute("isRechargeable", JToken.FromObject(IsRechargeable));
        }

        /// <summary>
        /// descriptiveCapacityRemaining is always reported, because IsSet guarantees its reference
        /// is linked. Each optional entry appears only when its own reference is linked, and is
        /// otherwise omitted rather than sent empty.
        /// </summary>
        public override void GetStates(JObject jStates)
        {
            if (!IsSet())
                return;

            AddState(jStates, "descriptiveCapacityRemaining", DescriptiveCapacityRemaining.GetValue().ToString());

            if (!CapacityRemainingReference.Empty)
            {
                // Builds the capacity object from the reference value cast to int, with the unit
                // taken from CapacityUnits. For example, a remaining value of 80 yields RawValue
                // 80 labelled with that unit's description; the until-full block below follows the
                // same shape.
                EnergyCapacity energy = new EnergyCapacity()
                {
                    RawValue = (int)CapacityRemainingReference.GetValue(),
                    Unit = CapacityUnits.GetEnumDescription()
                };

                AddState(jStates, "capacityRemaining", JToken.FromObject(energy));
            }

            if (!CapacityUntilFullReference.Empty)
            {
                EnergyCapacity energy = new EnergyCapacity()
                {
                    RawValue = (int)CapacityUntilFullReference.GetValue(),
                    Unit = CapacityUnits.GetEnumDescription()
                };

                AddState(jStates, "capacityUntilFull", JToken.FromObject(energy));
            }

            if (!IsChargingReference.Empty)
            {
                AddState(jStates, "isCharging", (bool)IsChargingReference.GetValue());
            }

            if (!IsPluggedInReference.Empty)
            {
                AddState(jStates, "isPluggedIn", (bool)IsPluggedInReference.GetValue());
            }
        }

        /// <summary>
        /// Only the descriptive capacity decides. Numeric capacity, charging or plugged-in
        /// references linked without it leave the whole trait unreported in both attributes and
        /// states.
        /// </summary>
        public override bool IsSet()
        {
            if (DescriptiveCapacityRemaining.Empty)
                return false;

            return true;
        }

        /// <summary>
        /// Charge writes the command's charge parameter to ChargeReference and returns that write's
        /// result as the outcome. Any other command is answered with SUCCESS and has no effect.
        /// </summary>
        protected override ExecuteStateEnum FulfillCommand(RequestExecution command, JObject jStates)
        {
            if (command.Command == "action.devices.commands.Charge")
            {
                bool charge = command.Params["charge"].ToObject<bool>();
                return ChargeReference.SetReferenceValue(charge);
            }

            return ExecuteStateEnum.SUCCESS;
        }

        /// <summary>
        /// Builds a new list on each read. Its names must match the strings compared in
        /// FulfillCommand, or a listed command would fall through to the plain SUCCESS branch.
        /// </summary>
        protected override List<string> SupportedCommands
        {
            get
            {
                return new List<string>
                {
                    "action.devices.commands.Charge"
                };
            }
        }
        #endregion
    }
}
