using BOSCommon.Interfaces;

namespace BOSCommon.Node.Common
{
    public partial class NodeHost
    {
        private IConfig mConfig;

        /// <summary>The configuration program holding this tree (set on its main node); null in the server.</summary>
        public IConfig Config
        {
            get => Parent == null ? mConfig : MainNode.Config;
            set => mConfig = value;
        }
    }
}
