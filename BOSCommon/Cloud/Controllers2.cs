namespace BOSCommon.Cloud;

/// <summary>
/// One controller as the cloud API lists it (api/bosclient/GetController, GetControllers): the access id the
/// user types, the controller's name and its local and public addresses.
/// </summary>
public class Controllers2
{
    public string AccessID { get; set; }
    public string Name { get; set; }
    public string LocalAddress { get; set; }
    public string PublicAddress { get; set; }
}
