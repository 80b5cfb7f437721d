/*
 * The answer side of DiscoveryDriverKizbox: each gateway that answers the _kizboxdev._tcp query
 * becomes one DiscoveryDataKizbox. The PIN comes from the TXT entry gateway_pin, or else from the
 * instance name "gateway-<PIN>"; the port from the SRV record and the address from the A record
 * (or the address the answer came from).
 */
using Makaretu.Dns;
using RenriLia.Somfy.Common;

namespace RenriLia.Somfy.Driver.Discovery;

public partial class DiscoveryDriverKizbox
{
    private const string PinEntry = "gateway_pin=";
    private const string InstancePrefix = "gateway-";

    private void ServiceInstanceDiscovered(object? sender, ServiceInstanceDiscoveryEventArgs e)
    {
        var records = e.Message.Answers.Concat(e.Message.AdditionalRecords).ToList();
        var instance = e.ServiceInstanceName.Labels.FirstOrDefault() ?? string.Empty;

        var pin = records.OfType<TXTRecord>().SelectMany(x => x.Strings)
            .FirstOrDefault(x => x.StartsWith(PinEntry, StringComparison.OrdinalIgnoreCase))?.Substring(PinEntry.Length);
        if (string.IsNullOrEmpty(pin) && instance.StartsWith(InstancePrefix, StringComparison.OrdinalIgnoreCase))
            pin = instance.Substring(InstancePrefix.Length);
        if (string.IsNullOrEmpty(pin)) return;

        var data = new DiscoveryDataKizbox(pin!);
        var service = records.OfType<SRVRecord>().FirstOrDefault();
        if (service != null) data.Port = service.Port;
        var address = records.OfType<ARecord>().FirstOrDefault()?.Address ?? e.RemoteEndPoint?.Address;
        if (address != null) data.IPAddress = address.ToString();

        AddResult(data);
    }
}
