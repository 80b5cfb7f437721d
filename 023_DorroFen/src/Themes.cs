/*
 * Themes is a folder node whose two functions pass a sound or a text to every child node, and each
 * child, as an IThemePanel, plays or speaks it on the connected clients.
 */
using System;
using System.Runtime.Serialization;
using BOSCommon.Client.Actions;
using BOSCommon.Interfaces;
using BOSCommon.Node.Attributes;
using BOSCommon.Node.Common;
using BOSCommon.ValueTypes;

namespace DorroFen
{
    [Serializable]
    [NodeInfo(SystemNode = true, DisplayName = "Themes", Icon = "Themes.svg", FolderNode=true, Info = "Contains visualization themes.", Catergory = "Themes")]
    public class Themes : NodeBase
    {
        #region ConstructorDestructor

        public Themes()
        {

        }

        public Themes(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {

        }
        #endregion

        #region Functions
        [NodeFunction(DisplayName = "Play Sound", Description = "Plays audio file on connected client devices.")]
        public void PlaySound(PlaySound sound)
        {
            // Every child's NodeObject must implement IThemePanel, because the direct cast throws
            // for one that does not and the children after it are not reached.
            foreach (var nodeHost in Host.GetNodes())
            {
                ((IThemePanel)nodeHost.NodeObject).PlaySound(sound);
            }
        }

        [NodeFunction(DisplayName = "Speak Text", Description = "Starts text to speech on connected client devices.")]
        public void SpeakText(CMString text)
        {
            foreach (var nodeHost in Host.GetNodes())
            {
                ((IThemePanel)nodeHost.NodeObject).SpeakText(text);
            }
        }
        #endregion
    }
}
