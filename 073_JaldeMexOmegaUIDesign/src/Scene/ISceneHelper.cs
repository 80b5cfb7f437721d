/*
 * Declares scene operations and the enumerations that name scene categories and predefined
 * templates. Building-wide templates take every floor, while floor templates take one selected
 * floor. Each template call gets the scene to fill and the full scene list. Other members animate
 * a floor's scene, add or remove one channel in the selected scene, and check a scene's
 * compatibility against the floors and a scene catalogue.
 */
using JaldeMex.Omega.UI.Design.Domains;
using JaldeMex.Omega.UI.Design.OmegaProduct;
using JaldeMex.Omega.UI.Design.Scene.Catalog;
using System.Collections.Generic;

namespace JaldeMex.Omega.UI.Design.Scene
{
    /// <summary>
    /// The six categories have the implicit values 0 to 5, in the order listed.
    /// </summary>
    public enum SceneCategories
    {
        Heating,
        Blinds,
        Cooling,
        Shutters,
        Ventilation,
        Lighting

    }
    /// <summary>
    /// None is value 0, so an unset SceneTemplate field means no template.
    /// </summary>
    public enum SceneTemplate
    {
        None,
        LeaveBuilding,
        EnterBuilding,
        LightOffBuilding,
        LightOnBuilding,
        LightOffFloor,
        LightOnFloor,
        BlindDownBuilding,
        BlindUpBuilding,
        BlindDownFloor,
        BlindUpFloor
    }

    public interface ISceneHelper
    {
        #region Scene Template
        void ApplyLeaveBuildingTemplate(IEnumerable<FloorViewModel> floors, SceneViewModel selectedScene, IEnumerable<SceneViewModel> scenes);
        void ApplyEnterBuildingTemplate(IEnumerable<FloorViewModel> floors, SceneViewModel selectedScene, IEnumerable<SceneViewModel> scenes);

        /// <summary>
        /// Each on/off or up/down pair of SceneTemplate values shares one method, and the bool
        /// picks the direction. For example, LightOffBuilding and LightOnBuilding both go here,
        /// with isLightOff set to true or false.
        /// </summary>
        void ApplyLightBuildingTemplate(IEnumerable<FloorViewModel> floors, SceneViewModel selectedScene, IEnumerable<SceneViewModel> scenes, bool isLightOff);
        void ApplyLightFloorTemplate(FloorViewModel selectedFloor, SceneViewModel selectedScene, IEnumerable<SceneViewModel> scenes, bool isLightOff);

        void ApplyBlindBuildingTemplate(IEnumerable<FloorViewModel> floors, SceneViewModel selectedScene, IEnumerable<SceneViewModel> scenes, bool isBlindDown);
        void ApplyBlindFloorTemplate(FloorViewModel selectedFloor, SceneViewModel selectedScene, IEnumerable<SceneViewModel> scenes, bool isBlindDown);

        #endregion
        void SceneAnimation(FloorViewModel currentFloor, bool isNewScene);

        /// <summary>
        /// withUserConfirmation lets the caller choose whether the user is asked before the scene
        /// changes.
        /// </summary>
        void CheckAndAddOrRemoveChannelToScene(ChannelViewModel channel, SceneViewModel selectedScene, IEnumerable<SceneViewModel> scenes, FloorViewModel selectedFloor, bool withUserConfirmation = true);
        void CheckSceneCompatibility(SceneViewModel selectedScene, IEnumerable<SceneViewModel> scenes, IEnumerable<FloorViewModel> floors, SceneCatalogViewModel sceneCatalog);
    }
}
