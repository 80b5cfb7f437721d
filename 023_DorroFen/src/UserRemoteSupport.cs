/*
 * A User account that is enabled only while the Building at its host's main node reports remote
 * support activated; with no host, or with a main node that is not a Building, it reads as
 * disabled. Enabled is computed on each read rather than stored. Each init sets privileges to
 * System, so the account is a System user whenever it is active. Both settings are hidden.
 */
using System.Runtime.Serialization;
using BOSCommon;
using BOSCommon.Data;
using BOSCommon.Extensions;
using BOSCommon.Helpers;
using BOSCommon.Interfaces;
using BOSCommon.Node;
using BOSCommon.Node.Attributes;
using BOSCommon.Node.Common;
using BOSCommon.References;
using BOSCommon.References.Common;
using BOSCommon.ValueTypes;
using BOSCommon.Client;
using BOSCommon.Cloud;
using BOSCommon.Log.Common;
using BOSCommon.Node.Object;

namespace DorroFen
{
    [Serializable]
    [NodeInfo(DisplayName = "User Remote Support", Icon = "User.svg", Info = "User account, which is enabled only when remote support is activated.", Parents = "DorroFen.Users, DorroFen", ConfigStrip = "General.Config.UserStrip")]
    public class UserRemoteSupport : User
    {
        public UserRemoteSupport()
        {

        }

        public UserRemoteSupport(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {
        }


        [NodeSetting(Hidden = true)]
        public override bool Enabled {
            get => (Host?.MainNode.NodeObject as Building)?.RemoteSupportActivated ?? false;
        }

        [NodeSetting(Hidden = true)]
        public override UserType Privileges { get; set; } //always system on the main user

        protected override void OnInit()
        {
            base.OnInit();
            Privileges = UserType.System;
        }
    }
}
