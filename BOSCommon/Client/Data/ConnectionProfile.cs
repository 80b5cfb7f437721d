using BOSCommon.Cloud;

namespace BOSCommon.Client.Data;

/// <summary>
/// A server the configuration program connects to: either typed in by hand (Manual, addresses) or found in the
/// cloud by its access id (Update fills the name and addresses from the cloud's controller data).
/// </summary>
[Serializable]
public class ConnectionProfile
{
    public ConnectionProfile()
    {
    }

    public ConnectionProfile(Controllers2 controller)
    {
        AccessID = controller.AccessID;
        Update(controller);
    }

    public string Name { get; set; } = string.Empty;
    public string AccessID { get; set; } = string.Empty;
    public bool Manual { get; set; }
    public string LocalAddress { get; set; } = string.Empty;
    public string PublicAddress { get; set; } = string.Empty;
    public string UserName { get; set; } = string.Empty;
    public string Password { get; set; } = string.Empty;
    public bool RememberMe { get; set; }

    /// <summary>Takes the name and the addresses of a controller the cloud returned.</summary>
    public void Update(Controllers2 controller)
    {
        Name = controller.Name;
        LocalAddress = controller.LocalAddress;
        PublicAddress = controller.PublicAddress;
    }

    public override string ToString() => Name;
}
