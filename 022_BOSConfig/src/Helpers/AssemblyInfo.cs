using System.Reflection;

namespace BOSConfig.Helpers;

/// <summary>The program's title and its folder in the user's application data.</summary>
public static class AssemblyInfo
{
    public static string GetAssemblyTitle()
    {
        var assembly = Assembly.GetExecutingAssembly();
        var title = assembly.GetCustomAttribute<AssemblyTitleAttribute>()?.Title;
        return string.IsNullOrEmpty(title) ? "bOS Configurator" : title;
    }

    public static string GetApplicationDataPath() =>
        Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "RenriLia", "BOSConfig");
}
