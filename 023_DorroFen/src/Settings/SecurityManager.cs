/*
 * A stateless serializable settings marker edited through its named editor, whose ToString returns
 * a fixed label.
 */
using BOSCommon.Object.Attributes;
using System;

namespace DorroFen.Settings
{
    [Serializable]
    [EditorAttribute("General.Settings.SecurityManagerEditor")]
    public class SecurityManager
    {
        public override string ToString()
        {
            return "Open ->";
        }
    }
}
