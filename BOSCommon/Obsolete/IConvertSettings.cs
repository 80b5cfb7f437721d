using BOSCommon.Node.Common;

namespace BOSCommon.Obsolete
{
    /// <summary>A node or object that renames or converts settings stored by an older version before they are applied.</summary>
    public interface IConvertSettings
    {
        List<NodeSettingData> ConvertSettings(List<NodeSettingData> input);
    }
}
