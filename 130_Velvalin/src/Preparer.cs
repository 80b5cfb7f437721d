/*
 * Runs the post-read preparation in a fixed order: plugins are set first, then building structure,
 * functions, menus, MyTouch and browsers are prepared, and finally COs are fetched and read into
 * plugins.
 */
namespace Velvalin
{
    public sealed class Preparer
    {
        //
        // Internal Methods
        //
        internal static void Prepare()
        {
            Velvalin.OutputFiles.Plugins.SetPlugins();
            Velvalin.OutputFiles.BuildingStructure.Prepare();
            Velvalin.OutputFiles.Functions.Prepare();
            Velvalin.OutputFiles.Menus.Prepare();
            Velvalin.OutputFiles.MyTouch.Prepare();
            Velvalin.OutputFiles.Browsers.Prepare();
            Converter.GetCOs();
            Velvalin.OutputFiles.Plugins.ReadCOs();
        }
    }
}
