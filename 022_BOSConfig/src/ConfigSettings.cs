namespace BOSConfig;

/// <summary>
/// The configuration program's own settings, stored by MainForm in BOSConfigSettings.bin in its application data
/// folder (binary, with ConfigurationHelper's surrogates).
/// </summary>
[Serializable]
public class ConfigSettings
{
}
