/*
 * Declares a plain folder node that groups HomeKit endpoint nodes. Its NodeInfo lists both
 * Endpoints and EndpointsFolder as parents, so folders can nest inside one another below an
 * endpoints node.
 */
using BOSCommon.Node.Attributes;
using BOSCommon.Node.Common;
using System;
using System.Runtime.Serialization;


namespace ZalraNor
{
    /// <summary>
    /// Folder for HomeKit endpoints.
    /// </summary>
    [NodeInfo(DisplayName = "Folder",
        Info = "Folder for HomeKit endpoints.",
        Icon = "Folder.svg",
        FolderNode = true,
        Parents = "ZalraNor.Endpoints, ZalraNor; ZalraNor.EndpointsFolder, ZalraNor;"
    )]
    [Serializable]
    public class EndpointsFolder : NodeBase
    {
        #region Constructors

        public EndpointsFolder()
        {
        }

        public EndpointsFolder(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        #endregion
    }
}
