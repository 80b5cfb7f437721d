using System.Windows.Media;

namespace lanleLor.Ip.Helpers
{
    /// <summary>Gives each unicast group name its own colour.</summary>
    public interface IUnicastGroupNameToColorMapper
    {
        Color Map(string groupName);
    }
}
