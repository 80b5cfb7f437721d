namespace BOSCommon.Helpers;

/// <summary>Start switches of the client programs (-development, -local).</summary>
public static class Development
{
    public static bool InDevelopment { get; set; }
    public static bool LocalCloud { get; set; }
}
