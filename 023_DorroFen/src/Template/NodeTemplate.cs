/*
 * A folder of node templates keyed by node type, searched depth-first. SearchTemplates returns
 * this node's own host when Type equals the requested type exactly; otherwise it asks each
 * NodeTemplate the host lists in turn, recursing through nested folders, and stops at the first
 * non-null host, returning null if nothing matches.
 */
using System.Runtime.Serialization;
using BOSCommon.Node;
using BOSCommon.Node.Attributes;
using BOSCommon.Node.Common;
using BOSCommon.References;
using BOSCommon.References.Common;
using BOSCommon.ValueTypes;
using BOSCommon.Extensions;

namespace DorroFen.Template
{
    [Serializable]
    [NodeInfo(DisplayName = "Node Template", Icon = "Template.svg", Info = "Default control template.", ConfigPanel = "General.Config.Templates.NodeTemplatePanel", FolderNode = true, SystemNode = true)]
    public class NodeTemplate : NodeBase
    {
        public NodeTemplate(){ }
        
        public NodeTemplate(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt){ }

        [NodeSetting(DisplayName = "Node Type", ReadOnly = true)]
        public string Type { get; set; }

        public NodeHost SearchTemplates(string type)
        {
            if(Type == type) return Host;

            return Host.GetObjects<NodeTemplate>().Select(nt => nt.SearchTemplates(type)).FirstOrDefault(nhret => nhret != null);
        }
    }
}
