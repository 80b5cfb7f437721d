/*
 * Lets the user pick a certificate or key file from a modal property-grid editor for an MQTT node
 * and stores the file's text as a node setting. EditValue follows the grid context to the adapter,
 * the node host and the MQTT object. It picks a file filter and a setting name from the edited
 * property's name, then writes the file contents and updates the button caption through
 * SettingChanged. The edited value comes back unchanged; the real result goes into the settings.
 */
using RenriLia.MQTT;
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Windows.Forms;

namespace BOSConfig.Editors.Devices.MQTT
{
    public class FileImport : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // If any link in the context, adapter, host or MQTT chain does not match, the value is
            // returned without opening a dialog.
            if (context == null)
                return value;

            if (context.Instance is not Common.Config.SettingsAdapters.SettingsInfoGridAdapter adapter)
                return value;

            if (adapter.Host is not BOSCommon.Node.Common.NodeHost host)
                return value;

            if (host.NodeObject is not RenriLia.MQTT.MQTT mqtt)
                return value;

            var sourceName = context.PropertyDescriptor.Name;

            // A property name other than the three editor names throws before any dialog opens.
            var filter = sourceName switch
            {
                "CaCertificateEditor" or "ClientCertificateEditor" => "Certificate file|*.pem;*.crt;*.cer",
                "ClientKeyEditor" => "Key file|*.key",
                _ => throw new System.InvalidOperationException("Unknown editor source"),
            };

            var dialog = new OpenFileDialog() { Filter = filter };

            string readFile, buttonTitle;

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                using Stream s = dialog.OpenFile();
                using StreamReader sr = new(s);
                readFile = sr.ReadToEnd();
                buttonTitle = "Change ->";
            }
            else
            {
                // Cancelling the dialog still writes an empty string to the setting, which clears
                // any stored file text, and resets the caption to "Import ->".
                readFile = string.Empty;
                buttonTitle = "Import ->";
            }

            var settingName = sourceName switch
            {
                "CaCertificateEditor" => "CaCertificate",
                "ClientCertificateEditor" => "ClientCertificate",
                "ClientKeyEditor" => "ClientKey",
                _ => throw new System.InvalidOperationException("Unknown editor source"),
            };

            mqtt.Host.SetSetting(settingName, readFile, false);
            // The caption is keyed by the editor property name, not by the setting name written
            // above.
            mqtt.SettingChanged(context.PropertyDescriptor.Name, buttonTitle);

            return value;
        }
    }
}
