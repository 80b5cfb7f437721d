/*
 * Decides how the tool reaches a controller's HTTPS API. IsUsingDefaultSettings chooses between
 * the fixed address with port 443 and the address and port the user entered. The URLs are rebuilt
 * from the current values on every read. IDataErrorInfo lets WPF bindings show a range error for
 * RemotePort.
 */
using System;
using System.ComponentModel;
using JaldeMex.Omega.Common.Toolkit;

namespace JaldeMex.Omega.Services.Controllers
{
    using Resources = JaldeMex.Omega.Common.Controls.Resources.Resources_Controls;

    public class ApiAccessSettings : NotifyPropertyChangedBase, IDataErrorInfo
    {
        private const string DefaultRemoteAddress = "192.168.0.10";
        private const int DefaultRemotePort = 443;

        private string remoteAddress;
        /// <summary>
        /// The port is kept as text; IsRemotePortValid and RemotePortValue parse it on each use.
        /// </summary>
        private string remotePort = Convert.ToString(DefaultRemotePort);
        private bool isUsingDefaultSettings = true;
        private bool isAccessLocked = true;

        private bool replaceTouchConfiguration;

        public string RemoteAddress
        {
            get => remoteAddress;
            set => RaiseAndSetIfChanged(ref remoteAddress, value, nameof(RemoteAddress));
        }

        public string RemotePort
        {
            get => remotePort;
            set => RaiseAndSetIfChanged(ref remotePort, value, nameof(RemotePort));
        }

        public bool IsUsingDefaultSettings
        {
            get => isUsingDefaultSettings;
            set => RaiseAndSetIfChanged(ref isUsingDefaultSettings, value, nameof(IsUsingDefaultSettings));
        }

        public bool IsAccessLocked
        {
            get => isAccessLocked;
            set => RaiseAndSetIfChanged(ref isAccessLocked, value, nameof(IsAccessLocked));
        }

        public string ControllerIpAddress => IsUsingDefaultSettings ? DefaultRemoteAddress : RemoteAddress;

        public string ApiUrl => $"https://{(IsUsingDefaultSettings ? DefaultRemoteAddress : RemoteAddress)}:{(IsUsingDefaultSettings ? DefaultRemotePort : RemotePortValue)}/api";
        /// <summary>
        /// Uses the same host and port as ApiUrl, with the update path.
        /// </summary>
        public string ApiUpdateUrl => $"https://{(IsUsingDefaultSettings ? DefaultRemoteAddress : RemoteAddress)}:{(IsUsingDefaultSettings ? DefaultRemotePort : RemotePortValue)}/scada-main/general/update";

        public bool ReplaceTouchConfiguration
        {
            get => replaceTouchConfiguration;
            set => RaiseAndSetIfChanged(ref replaceTouchConfiguration, value, nameof(ReplaceTouchConfiguration));
        }

        public bool ValidatedInfo { get; set; }

        /// <summary>
        /// Never assigned, so it stays null, which reports no object-level error.
        /// </summary>
        public string Error { get; }

        public string this[string columnName]
        {
            get
            {
                string result = null;
                // Only RemotePort is validated; other columns, including RemoteAddress, always
                // return null.
                if (columnName == nameof(RemotePort))
                {
                    if (!IsRemotePortValid())
                    {
                        // The message is formatted with the range 0 to 65535.
                        result = string.Format(Resources.txtErrorParamRange, ushort.MinValue, ushort.MaxValue);
                    }
                }

                return result;
            }
        }

        public void SetRemotePortToDefault()
        {
            // Writes through the property, so a change notification is raised and bound views
            // show the new text.
            RemotePort = Convert.ToString(DefaultRemotePort);
        }

        public bool IsRemotePortValid()
        {
            // For example, "70000" parses but fails the range check, "abc" fails to parse, and "0"
            // is valid.
            bool isPortValid = int.TryParse(remotePort, out int port);
            isPortValid &= port >= ushort.MinValue && port <= ushort.MaxValue;
            return isPortValid;
        }

        private int RemotePortValue
        {
            get
            {
                // Returns 0 only when parsing fails. There is no range check, so "70000" goes into
                // the URL as it is.
                if (!int.TryParse(remotePort, out int value))
                    return 0;
                return value;
            }
        }

    }
}
