/*
 * Declares the HomeKit system node, which Endpoints names as one of its parents. It holds no state
 * and only supplies a default constructor and a serialization constructor that defers to NodeBase.
 */
using BOSCommon.Node.Attributes;
using BOSCommon.Node.Common;
using System;
using System.Runtime.Serialization;


namespace ZalraNor
{
    /// <summary>
    /// HomeKit service node.
    /// </summary>
    [NodeInfo(DisplayName = "HomeKit",
        Info = "HomeKit service node.",
        Icon = "HomeKit.svg",
        SystemNode = true
    )]
    [Serializable]
    public class HomeKit : NodeBase
    {
        #region Constructors

        public HomeKit()
        {
        }

        public HomeKit(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {
        }

        #endregion
    }
}
