/*
 * Builds the RPC node, which holds one username and password pair and checks HTTP Basic
 * authorization headers against it while Enabled is set.
 */
using System;
using System.Runtime.Serialization;
using System.Text;
using BOSCommon.Node.Attributes;
using BOSCommon.Node.Common;
using BOSCommon;

namespace DorroFen
{
    /// <summary>
    /// Represents RPC node for remote procedure call
    /// </summary>
    [Serializable]
    [NodeInfo(DisplayName = "RPC", Icon = "RPC.svg", Info = "General building settings.", FolderNode = true,
        UnsortedNode = true, SystemNode = true)]
    public class RPC : NodeBase
    {
        public RPC()
        {
        }

        public RPC(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {
        }

        protected override void OnCreate()
        {
            // A new node gets username "RPC" and a password from User.GenerateRandomPassword(8);
            // Enabled keeps its default of false until set.
            base.OnCreate();
            Username = "RPC";
            Password = User.GenerateRandomPassword(8);
        }

        [NodeSetting(DisplayName = "Enabled")]
        public bool Enabled { get; set; }

        [NodeSetting(DisplayName = "Username")]
        public string Username { get; set; }

        [NodeSetting(DisplayName = "Password")]
        public string Password { get; set; }

        public bool CheckLogin(string auth)
        {
            if (!Enabled)
                return false;

            // The header must start with "Basic " exactly, case-sensitive; null or any other
            // scheme gives false.
            if (auth!=null && auth.StartsWith("Basic "))
            {
                string[] loginData;
                try
                {
                    // Splitting into at most two parts keeps colons inside the password; e.g.
                    // decoded "RPC:a:b" gives name "RPC" and password "a:b". Invalid Base64 is
                    // caught and rejected.
                    loginData = Encoding.UTF8.GetString(Convert.FromBase64String(auth.Substring("Basic ".Length))).Split(new[] { ':' }, 2);
                }
                catch (FormatException)
                {
                    return false;
                }
                // Decoded text without a colon yields one part and is rejected.
                if (loginData.Length < 2)
                    return false;
                var name = loginData[0];
                var password = loginData[1];
                // Both values are compared as plain, case-sensitive strings, and both must match.
                if (Username == name && Password == password)
                    return true;
            }
            return false;
        }
    }
}
