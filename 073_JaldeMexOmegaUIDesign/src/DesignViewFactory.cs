/*
 * Builds a DesignView for a project, with one ChannelHelper instance shared by LinkHelper,
 * SceneHelper and the view.
 */
using JaldeMex.Omega.Services.ProjectManagement;
using JaldeMex.Omega.UI.Design.OmegaProduct;
using JaldeMex.Omega.UI.Design.Parameters;
using JaldeMex.Omega.UI.Design.Scene;

namespace JaldeMex.Omega.UI.Design
{
    public class DesignViewFactory
    {
        public DesignView Create(OmegaProject omegaProject)
        {
            var helper = new DesignZoneHelper();
            var channelHelper = new ChannelHelper();
            // Creation order follows constructor dependencies: channel, then link, then scene
            // helper.
            var linkHelper = new LinkHelper(channelHelper);
            var sceneHelper = new SceneHelper(linkHelper, channelHelper);
            return new DesignView(omegaProject, helper, linkHelper, sceneHelper, channelHelper);
        }
    }
}
