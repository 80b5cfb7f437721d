/*
 * Base for controls that show several objects. The objects are held in CMObjects, which OnCreate
 * starts as an empty list. EditObject does nothing at this level; derived controls may override
 * it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using BOSCommon;
using BOSCommon.Object.Attributes;
using BOSCommon.Node.Common;
using BOSCommon.Drawing;
using Newtonsoft.Json;
using BOSCommon.Node.Object;
using TelvaZo.References;

namespace TelvaZo.Common
{
    public abstract class MultipleObjectControl : ControlBase
    {
        protected MultipleObjectControl() : base() { }
        protected MultipleObjectControl(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt) { }

        protected override void OnCreate()
        {
            base.OnCreate();
            CMObjects = new List<ThemeObjectReference>();
        }

        [SettingInfo(DisplayName = "Objects", Category = "General",
                     Editor = "Tasks.Config.DataLoggerEditors.DataLoggerObjectNamesTypeEditor",
                     Description = "Displayed data logger objects.",
                     OldSerName = "CMObjectNames")]
        public List<ThemeObjectReference> CMObjects { get; set; }

        public virtual void EditObject(NodeHost host)
        {
        }
    }
}
