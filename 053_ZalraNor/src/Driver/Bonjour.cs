/*
 * Publishes the accessory on the local network as a "_hap._tcp" DNS-SD service through
 * Makaretu.Dns, filling its TXT properties from the shared Endpoints object. Advertise closes any
 * advertisement this instance already holds before it starts a new one, so the instance holds at
 * most one live ServiceDiscovery. IncreaseConfigurationNumber closes the advertisement, bumps the
 * number, reports the change through Endpoints.PropertyChanged, and then advertises again so the
 * new "c#" value is published.
 */
using ZalraNor.Common;
using Makaretu.Dns;

namespace ZalraNor.Driver;

public class Bonjour
{
    #region Parameter
    private readonly Endpoints mEndpoints;
    private ServiceDiscovery mServiceDiscovery;
    #endregion

    #region Method
    public Bonjour(Endpoints endpoints)
    {
        mEndpoints = endpoints;
        mServiceDiscovery = null;
    }

    public void Advertise()
    {
        if(mServiceDiscovery != null)
        {
            Close();
        }

        // The host name is cut to at most 63 UTF-8 bytes, which is the DNS label limit, and is
        // used as both the instance name and "md".
        var vHostName = StringEncodingHelper.GetStringByUTF8MaximumByteLength(mEndpoints.Host.Name, 63);
        ServiceProfile vServiceProfile = new(vHostName, "_hap._tcp", (ushort)mEndpoints.Port);
        vServiceProfile.AddProperty("md", vHostName);
        vServiceProfile.AddProperty("id", mEndpoints.AccessoryPairingID);
        vServiceProfile.AddProperty("c#", mEndpoints.ConfigurationNumber.ToString());
        vServiceProfile.AddProperty("pv", "1.1");
        vServiceProfile.AddProperty("s#", "1");
        vServiceProfile.AddProperty("ci", "2");

        // The "sf" flag is 1 while unpaired and 0 once paired.
        var vStatusFlag = 1;
        if (mEndpoints.Paired)
        {
            vStatusFlag = 0;
        }
        vServiceProfile.AddProperty("sf", vStatusFlag.ToString());

        mServiceDiscovery = new();
        mServiceDiscovery.Advertise(vServiceProfile);
    }

    public void Close()
    {
        mServiceDiscovery.Unadvertise();
        mServiceDiscovery.Dispose();
        mServiceDiscovery = null;
    }

    public void IncreaseConfigurationNumber()
    {
        Close();
        mEndpoints.ConfigurationNumber++;
        // If the increment lands on 0, the number is set to 1, so 0 is never published.
        if(mEndpoints.ConfigurationNumber == 0)
        {
            mEndpoints.ConfigurationNumber = 1;
        }
        mEndpoints.PropertyChanged(nameof(Endpoints.ConfigurationNumber), mEndpoints.ConfigurationNumber);
        Advertise();
    }
    #endregion
}
