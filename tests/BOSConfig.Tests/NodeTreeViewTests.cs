using System.Windows.Forms;
using BOSCommon.Node.Common;
using BOSConfig.Editors.Common.Config.Controls;
using Xunit;

namespace BOSConfig.Tests
{
    /// <summary>The configuration's tree view follows its nodes.</summary>
    public class NodeTreeViewTests
    {
        [Fact]
        public void ANodeAddedBelowTheMainNodeIsShownOnceItsSubnodesAreRefreshed()
        {
            var building = new NodeHost("Building", new DorroFen.Users());
            using (var tree = new NodeTreeView())
            {
                tree.ShowConfiguration(null, building);
                building.AddSubnode("Users", new DorroFen.Users());

                tree.RefreshSubNodes(building);

                Assert.Equal(new[] { "Users" }, tree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
            }
        }
    }
}
