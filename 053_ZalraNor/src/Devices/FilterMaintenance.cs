/*
 * Publishes a filter-maintenance unit as a HAP accessory with one required and two optional
 * characteristic references. OnCreate creates the references and numbers their Iids, OnStart adds
 * them to the base ReferenceList, and GetAccessoryData wraps that list in a single service. It
 * does so only when Filter Change Indication is set and the base class produced an accessory.
 */
using BOSCommon.Node.Attributes;
using ZalraNor.Devices.Base;
using ZalraNor.HAP.Service;
using ZalraNor.References;
using System;
using System.Runtime.Serialization;

namespace ZalraNor.Devices
{
    [Serializable]
    [NodeInfo(DisplayName = "Filter Maintenance", Icon = "Filter.svg", Parents = "ZalraNor.Endpoints, ZalraNor; ZalraNor.EndpointsFolder, ZalraNor")]
    public class FilterMaintenance : HAPDevice
    {
        public FilterMaintenance()
        {
        }

        /// <summary>
        /// Leaves all restoring to HAPDevice; nothing is read from info here.
        /// </summary>
        public FilterMaintenance(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {
        }

        /// <summary>
        /// Sole gate in GetAccessoryData: with this unset the method returns null.
        /// </summary>
        [NodeSetting(DisplayName = "[Required] Filter Change Indication", Category = "\tRequired",
            Description = "This characteristic describes if a filter needs to be changed. Minimum value is 0, maximum value is 1. Meaning of values:" +
            "\r\n0 - Filter does not need to be changed" +
            "\r\n1 - Filter needs to be changed")]
        public FilterChangeIndication FilterChangeIndicationReference { get; set; }

        [NodeSetting(DisplayName = "Filter Life Level", Category = "Optional", Description = "This characteristic describes the current filter life level. Minimum value is 0, maximum value is 100.")]
        public FilterLifeLevel FilterLifeLevelReference { get; set; }

        /// <summary>
        /// Optional; its write-then-reset behaviour lives wherever the value is handled, not in
        /// this class.
        /// </summary>
        [NodeSetting(DisplayName = "Reset Filter Indication", Category = "Optional", Description = "This characteristic allows a user to reset the filter indication. " +
            "When the value of 1 is written to this characteristic by the user, the accessory should reset it to 0 once the relevant action to reset the filter indication is executed. " +
            "If the accessory supports Filter Change Indication, the value of that characteristic should also reset back to 0. Minimum value is 0, maximum value is 1.")]
        public ResetFilterIndication ResetFilterIndicationReference { get; set; }

        #region Nodes Methods

        /// <summary>
        /// The base runs first, then three new references replace whatever the properties held.
        /// </summary>
        protected override void OnCreate()
        {
            base.OnCreate();

            FilterChangeIndicationReference = new FilterChangeIndication();
            FilterLifeLevelReference = new FilterLifeLevel();
            ResetFilterIndicationReference = new ResetFilterIndication();

            // Consecutive Iids 9, 10, 11 in declaration order; a new characteristic would take 12.
            FilterChangeIndicationReference.Iid = 9;
            FilterLifeLevelReference.Iid = 10;
            ResetFilterIndicationReference.Iid = 11;
        }

        /// <summary>
        /// Relies on OnCreate having filled the properties, since each is appended as it stands.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();

            ReferenceList.Add(FilterChangeIndicationReference);
            ReferenceList.Add(FilterLifeLevelReference);
            ReferenceList.Add(ResetFilterIndicationReference);
        }

        #endregion

        public override HAP.Accessory GetAccessoryData()
        {
            // Checking the required reference first means the base accessory is never built for an
            // unconfigured filter.
            if (FilterChangeIndicationReference.IsSet() == false)
            {
                return null;
            }

            // A null accessory from the base is returned unchanged below.
            HAP.Accessory accessory = base.GetAccessoryData();

            if (accessory == null)
            {
                return null;
            }

            // The service receives every reference in ReferenceList, set or not, along with the
            // type code and 0x08 as written.
            HAPService service = new HAPService("BA", 0x08, ReferenceList);
            accessory.Services.Add(service);

            return accessory;
        }
    }
}
