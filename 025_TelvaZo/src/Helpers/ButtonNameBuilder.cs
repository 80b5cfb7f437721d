/*
 * Sets a theme control's Text from the host its reference points at, using that host's Name when
 * one is linked and a fallback string otherwise. Object controls fall back to objectName, while
 * value and function controls fall back to subname. The three type checks are separate ifs, not
 * else-ifs, so a control that implements several of these interfaces is written once per match and
 * the last match decides the text. Nothing is returned; the control's Text is the result.
 */
using BOSCommon.Interfaces;
using TelvaZo.Common;

namespace TelvaZo.Helpers
{
    public static class ButtonNameBuilder
    {
        public static void GetName(string objectName, string subname, IThemeControl currentUI)
        {
            // set Text based on assigned reference
            if (currentUI is IObjectControl)
            {
                var objectRef = ((IObjectControl)currentUI).CMObject;
                if (objectRef.ReferencedHost != null)
                {
                    ((IObjectControl)currentUI).Text = objectRef.ReferencedHost.Name;
                }
                else
                {
                    ((IObjectControl)currentUI).Text = objectName;
                }
            }
            // A control that is also an IObjectControl has already been named above; this branch
            // overwrites that text with the value reference's host name or with subname.
            if (currentUI is IValueControl)
            {
                var objectVal = ((IValueControl)currentUI).ObjectValue;
                if (objectVal.ReferencedHost != null)
                {
                    ((IValueControl)currentUI).Text = objectVal.ReferencedHost.Name;
                }

                else
                {
                    ((IValueControl)currentUI).Text = subname;
                }
            }
            if (currentUI is IFunctionControl)
            {
                var objectFun = ((IFunctionControl)currentUI).ObjectFunction;
                if (objectFun.ReferencedHost != null)
                {
                    ((IFunctionControl)currentUI).Text = objectFun.ReferencedHost.Name;
                }
                else
                {
                    ((IFunctionControl)currentUI).Text = subname;
                }
            }
        }
    }
}
