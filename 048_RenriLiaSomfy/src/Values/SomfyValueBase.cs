/*
 * Abstract base for nodes that each mirror one device value: subclasses read reported states in
 * UpdateValues and send commands through the SomfyBOSDevice found as the host's parent object.
 */
using System;
using System.Runtime.Serialization;
using BOSCommon.Node.Common;
using RenriLia.Somfy.Common;
using RenriLia.Somfy.Driver.JSONClasses;
using RenriLia.Somfy.Values;

namespace RenriLia.Somfy.Values
{
    [Serializable]
    public abstract class SomfyValueBase : NodeBase
    {
        public SomfyValueBase()
        {
        }

        public SomfyValueBase(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {
        }

        /// <summary>
        /// Null when the parent object is not a SomfyBOSDevice, because of the as cast.
        /// </summary>
        protected SomfyBOSDevice SomfyDevice => Host.GetParentObject(typeof(SomfyBOSDevice)) as SomfyBOSDevice;

        public abstract string ValueName { get; }

        public abstract void UpdateValues(SomfyDeviceStateOrAttribute[] states);

        public virtual void UpdateValuesFromAttributes(SomfyDeviceStateOrAttribute[] attributes)
        {
        }
    }
}
