/*
 * Keeps two scene lists in step: Products, the collection the catalogue shows, and AllProducts, a
 * separate list copied from it by InitializeProducts. AddScene, RemoveScene and UpdateScene apply
 * each change to both lists. They match existing entries by Link.Id rather than by reference, so
 * an edited scene object can replace the old one. Only UpdateScene reapplies the filters
 * afterwards.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Omega.Common.Controls.Catalog;
using JaldeMex.Omega.Common.Toolkit.Extension;
using JaldeMex.Omega.UI.Design.Catalog.CatalogFilter;
using Welsaria.Omega.Core.Model;

namespace JaldeMex.Omega.UI.Design.Scene.Catalog
{
    /// <summary>
    /// <c>SceneCatalogViewModel</c> class extends <c>CatalogViewModel</c> to display scenes
    /// </summary>
    public class SceneCatalogViewModel : CatalogViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SceneCatalogViewModel"/> class.
        /// </summary>
        /// <param name="installation"><see cref="Installation"/> Installation.</param>
        public SceneCatalogViewModel(Installation installation) : base(installation)
        {
            KeepSelection = true;
        }

        /// <summary>
        /// Configure/Initialize available scene
        /// </summary>
        public override void InitializeProducts()
        {
            // ToList makes a separate list, so later changes to Products do not reach AllProducts,
            // which is why every method below edits both.
            AllProducts = Products.ToList();
        }

        /// <summary>
        /// Add scene
        /// </summary>
        /// <param name="scenes"><see cref="IList"/> Added scene</param>
        public void AddScene(IList scenes)
        {
            foreach (var item in scenes)
            {
                // Items that are null or not a SceneViewModel are skipped silently, and no Id
                // check is made, so adding a scene already present gives a second entry.
                SceneViewModel sceneVm = item as SceneViewModel;

                if (sceneVm != null)
                {
                    Products.AddSorted(sceneVm);
                    // AllProducts is only appended to, so its order is insertion order, not the
                    // order Products keeps.
                    AllProducts.Add(sceneVm);
                }
            }
        }

        /// <summary>
        /// Remove scene
        /// </summary>
        /// <param name="scenes"><see cref="IList"/> Removed scene</param>
        public void RemoveScene(IList scenes)
        {
            foreach (var item in scenes)
            {
                var sceneVm = item as SceneViewModel;

                if (sceneVm != null)
                {
                    // Only the first entry with the same Link.Id is removed from each list, and an
                    // Id found in neither list is ignored.
                    var view = Products.FirstOrDefault(p => ((SceneViewModel)p).Link.Id == sceneVm.Link.Id);

                    if (view != null)
                    {
                        Products.Remove(view);
                    }

                    var allView = AllProducts.FirstOrDefault(p => ((SceneViewModel)p).Link.Id == sceneVm.Link.Id);

                    if (allView != null)
                    {
                        AllProducts.Remove(allView);
                    }
                }
            }
        }

        /// <summary>
        /// Update scene
        /// </summary>
        /// <param name="scene"><see cref="SceneViewModel"/> Updated scene</param>
        public void UpdateScene(SceneViewModel scene)
        {
            // If the Id is absent from a list, that list is left unchanged, so UpdateScene never
            // adds a scene.
            var view = Products.FirstOrDefault(p => ((SceneViewModel)p).Link.Id == scene.Link.Id);

            if (view != null)
            {
                Products.Remove(view);
                Products.AddSorted(scene);
            }

            var allView = AllProducts.FirstOrDefault(p => ((SceneViewModel)p).Link.Id == scene.Link.Id);

            if (allView != null)
            {
                AllProducts.Remove(allView);
                AllProducts.Add(scene);
            }

            // Filters are rerun so the replacement's new values are judged, since AddScene and
            // RemoveScene do not call this.
            ApplyFilters();
        }

        /// <summary>
        /// Initializes the filters for the scene catalog.
        /// </summary>
        protected override void InitializeFilters()
        {
            this.ComboFilters = CatalogFilterHelper.GetCatalogSceneComboFilters();
        }
    }
}
