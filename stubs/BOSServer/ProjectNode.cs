/*
 * The main node of the stand-in server's tree: the project, under which the plug-ins' top nodes (a
 * driver, the HomeKit service node...) are configured. The server's own project nodes are not in the code base.
 */
using BOSCommon.Node.Attributes;
using BOSCommon.Node.Common;

namespace BOSServer
{
    [NodeInfo(DisplayName = "Project", Info = "The project's main node.", SystemNode = true, PreventDelete = true)]
    [Serializable]
    public class ProjectNode : NodeBase
    {
    }
}
