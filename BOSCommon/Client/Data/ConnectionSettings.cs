using BOSCommon.Helpers;

namespace BOSCommon.Client.Data;

/// <summary>
/// The client programs' stored server profiles (JSON in the user's application data). A password is stored only
/// for a profile whose RememberMe is set.
/// </summary>
public class ConnectionSettings
{
    public List<ConnectionProfile> ProfileList { get; set; } = [];

    /// <summary>Name of the profile selected last.</summary>
    public string LastProfile { get; set; }

    public static string DefaultPath =>
        Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "RenriLia", "BOS4", "Profiles.json");

    public static ConnectionSettings Load(string path)
    {
        if (!File.Exists(path))
            return new ConnectionSettings();
        try
        {
            return Serialization.JSSer.Deserialize<ConnectionSettings>(File.ReadAllText(path)) ?? new ConnectionSettings();
        }
        catch (Exception)
        {
            return new ConnectionSettings();
        }
    }

    public void Save(string path)
    {
        var stored = new ConnectionSettings { LastProfile = LastProfile };
        foreach (var p in ProfileList)
        {
            stored.ProfileList.Add(new ConnectionProfile
            {
                Name = p.Name, AccessID = p.AccessID, Manual = p.Manual, LocalAddress = p.LocalAddress,
                PublicAddress = p.PublicAddress, UserName = p.UserName, RememberMe = p.RememberMe,
                Password = p.RememberMe ? p.Password : string.Empty,
            });
        }
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, Serialization.JSSer.Serialize(stored));
    }
}
