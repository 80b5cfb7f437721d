/*
 * Holds one discovered gateway entry, a PIN plus an optional network address, and gives the
 * discovery list its three column names and widths.
 */
using BOSCommon.Drivers.Discovery;

namespace RenriLia.Somfy.Common;

[Serializable]
public class DiscoveryDataKizbox : DiscoveryData
{
    public override List<string> Columns => [@"GatewayPIN", @"IPAddress", @"Port"];
    public override List<int> Widths => [-1, 100, 50];
    public string GatewayPIN { get; set; }
    public string IPAddress { get; set; }
    public ushort Port { get; set; }

    public DiscoveryDataKizbox(string gatewayPin)
    {
        GatewayPIN = gatewayPin;
        IPAddress = string.Empty;
        Port = 0;
    }

    public override string ToString()
    {
        var displayText = GatewayPIN;
        // The address part appears only once IPAddress is non-blank, giving "PIN (host:port)". A
        // freshly constructed entry has an empty IPAddress and Port 0, so it shows the PIN alone.
        if (!string.IsNullOrWhiteSpace(IPAddress)) displayText += $@" ({IPAddress}:{Port})";
        return displayText;
    }
}
