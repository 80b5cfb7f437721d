/*
 * Stores named system colors as child nodes of a Colors folder and exposes them as a list of
 * drawing SystemColor values. The alias SysColor separates that drawing type from the node class
 * of the same name declared here.
 */
using BOSCommon.Node.Attributes;
using BOSCommon.Drawing;
using BOSCommon.Node.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using SysColor = BOSCommon.Drawing.SystemColor;

namespace DorroFen.Template
{
    [Serializable]
    [NodeInfo(DisplayName = "Color", Icon = "Template.svg", Info = "System color.", Parents = "DorroFen.Template.SystemColors, DorroFen", FolderNode = true)]
    public class SystemColor : NodeBase
    {
        public SystemColor()
        {
        }

        public SystemColor(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {
        }

        protected override void OnCreate()
        {
            base.OnCreate();

            // A new color node starts with a default Color value.
            Color = new Color();
        }

        [NodeSetting(DisplayName = "Color")]
        public Color Color { get; set; }
    }

    [Serializable]
    [NodeInfo(DisplayName = "Colors", Icon = "Template.svg", Info = "Default system colors.",
              FolderNode = true, SystemNode = true, Movable = true, UnsortedNode = true)]
    public class SystemColors : NodeBase
    {
        public SystemColors()
        {
        }

        public SystemColors(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {
        }

        [NodeFunction(Hidden = true)]
        public List<SysColor> GetSystemColors()
        {
            // Each SystemColor object becomes a drawing value built from its host's Name, its
            // Color and its host's Path.
            return Host!.GetObjects<SystemColor>().Select(nh => new SysColor(nh.Host!.Name, nh.Color, nh.Host!.Path)).ToList();
        }

        [NodeFunction(Hidden = true)]
        public void SetSystemColor(string path, Color value)
        {
            // An unknown path is ignored, because a null result from GetNode skips the SetSetting
            // call.
            Host!.GetNode(path)?.SetSetting(nameof(SystemColor.Color), value, false);
        }
    }
}
