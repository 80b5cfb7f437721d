using System.Runtime.Serialization;
using BOSCommon.Node.Attributes;
using BOSCommon.Node.Common;

namespace RenriLia.MQTT
{
    /// <summary>An MQTT broker connection; the certificates and key for TLS are imported from files (the editors' buttons).</summary>
    [Serializable]
    [NodeInfo(DisplayName = "MQTT", Icon = "MQTT.svg", Parents = "DorroFen.Devices, DorroFen; DorroFen.DevicesFolder, DorroFen")]
    public class MQTT : NodeBase
    {
        public MQTT()
        {
        }

        protected MQTT(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        [NodeSetting(DisplayName = "Broker")]
        public string Broker { get; set; }

        [NodeSetting(DisplayName = "Port")]
        public int Port { get; set; } = 1883;

        [NodeSetting(Hidden = true)]
        public string CaCertificate { get; set; }

        [NodeSetting(Hidden = true)]
        public string ClientCertificate { get; set; }

        [NodeSetting(Hidden = true)]
        public string ClientKey { get; set; }

        [NodeSetting(DisplayName = "CA certificate", Editor = "Devices.MQTT.FileImport", ReadOnly = true)]
        public string CaCertificateEditor { get; set; } = "Import ->";

        [NodeSetting(DisplayName = "Client certificate", Editor = "Devices.MQTT.FileImport", ReadOnly = true)]
        public string ClientCertificateEditor { get; set; } = "Import ->";

        [NodeSetting(DisplayName = "Client key", Editor = "Devices.MQTT.FileImport", ReadOnly = true)]
        public string ClientKeyEditor { get; set; } = "Import ->";

        /// <summary>Sets the title of an import button (the setting named by the editor) after a file was imported or dropped.</summary>
        public void SettingChanged(string editorName, string title)
        {
            var property = GetType().GetProperty(editorName) ?? throw new ArgumentException("No editor " + editorName, nameof(editorName));
            property.SetValue(this, title, null);
            Host?.PropertyChanged(editorName, title);
        }
    }
}
