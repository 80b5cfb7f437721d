/*
 * Defines a value reference that, after base initialization, registers itself with its root panel
 * when that root is an IThemePanel.
 */
using BOSCommon.Interfaces;
using BOSCommon.Object.Attributes;
using System;
using System.Runtime.Serialization;
using BOSCommon.References;

namespace TelvaZo.References
{
    [Serializable()]
    [Editor("Theme.TypeEditors.ValueReferenceTypeEditor")]
    public class ThemeValueReference : ValueReference
    {
        public ThemeValueReference()
        {
        }

        public ThemeValueReference(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {
        }

        public IThemePanel Panel
        {
            get
            {
                return Root as IThemePanel;
            }
        }
        /// <summary>
        /// Called in the host after the initialization.
        /// </summary>
        protected override void OnInit()
        {
            // Base initialization runs first so the panel registers a reference that is already
            // set up.
            base.OnInit();
            Panel?.RegisterReference(this);
        }
    }
}
