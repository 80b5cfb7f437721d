/*
 * Side panel content, none, catalog or scene; None is the default value.
 */
namespace JaldeMex.Omega.Services.ProjectManagement
{
    /// <summary>
    /// Detail enum Enum.
    /// </summary>
    public enum SidePanelEnum
    {
        None,
        Catalog,
        Scene,
        NONE = None,
        Undefined = None,
        CATALOG = Catalog,
        OmegaProduct = Catalog,
        SCENES = Scene,
        SceneProduct = Scene,
    }
}
