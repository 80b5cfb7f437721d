/*
 * Shows the settings window for the host node, or brings an already open one for the same host to
 * the front. When the license enables the tunnel service, it fetches an offer from the host. It
 * passes that offer, the config and the license flag to the form's Init before showing the form.
 * The value passed in is returned unchanged.
 */
using System.ComponentModel.Design;
using System.Drawing.Design;
using BOSConfig.Editors.Common.Config.Editors;
using System.Windows.Forms.Design;
using BOSConfig.Editors.Common.Config;
using BOSConfig.Editors.Common.Config.SettingsAdapters;
using BOSCommon.Data;
using BOSCommon.Services.WebRTC;
using BOSCommon.Interfaces;

namespace BOSConfig.Editors.Devices.EIB
{
    public class CYTEZAServerSettingEditor : EditorBaseForm
    {
        public override Object LoadForm(Object value)
        {
            // Only the first open form with this name is checked, so a form that belongs to
            // another host leads to a new window being opened.
            Form? form = Application.OpenForms?.Cast<Form>()?.FirstOrDefault(x => x.Name == "CYTEZAServerSettingForm");
            //if the form doesnt exist or if its not created for this device
            if ((form is not null) && ((CYTEZAServerSettingForm)form).Host == Host)
            {
                form.BringToFront();
                return value;
            }
            IConfig? config = Host.Config;
            License2? lic = (License2?)Host.MainNode.CallFunction("GetLicense")!;
            WebRTCOfferBOS4? accountOfferBase = null;
            if (lic.TunnelService)
            {
                accountOfferBase = (WebRTCOfferBOS4?)Host.CallFunction("GetCYTEZAServerSettingOffer", Host.Path)!;
            }
            CYTEZAServerSettingForm f= new CYTEZAServerSettingForm(Host);
            f.Init(config, accountOfferBase,lic.TunnelService);
            f.Show();
            return value;
        }
    }
}
