/*
 * Abstract numeric-status button that controls one theme object, which `OnCreate` starts as an
 * empty reference. The `IObjectControl` host reuses the inherited `Host`.
 */
using TelvaZo.References;
using BOSCommon.Node.Common;
using BOSCommon.Object.Attributes;
using System.Runtime.Serialization;

namespace TelvaZo.Common
{
    /// <summary>
    /// Button that controls an object and it's statuses (that are numbers).
    /// </summary>
    public abstract class ButtonObjectWithNumStatus : ButtonWithNumStatusBase, IObjectControl
    {
        protected ButtonObjectWithNumStatus()
        {

        }

        protected ButtonObjectWithNumStatus(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {

        }

        protected override void OnCreate()
        {
            base.OnCreate();

            // Set after `base.OnCreate()` so a newly created button holds a non-null, empty
            // reference.
            CMObject = new ThemeObjectReference();
        }

        #region Serialized Properties

        [SettingInfo(DisplayName = "Object",
        Description = "Object controlled by this user control.", TemplateIgnore = true, OldSerName = "CMObjectName")]
        public ThemeObjectReference CMObject { get; set; }

        #endregion

        #region Others

        /// <summary>
        /// Explicit implementation: reads and writes the same base `Host`, so the interface and the
        /// class always see one shared value.
        /// </summary>
        NodeHost IObjectControl.Host
        {
            get { return base.Host; }
            set { base.Host = value; }
        }

        #endregion          
    }
}
