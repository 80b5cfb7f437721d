/*
 * Presents a scene or functional-group link as a catalog entry. Both public constructors chain to
 * a private one. It copies the name and description into the inherited catalog fields, copies the
 * categories and sets the scene icon. The constructor that takes a scene then adds its number to
 * the small label. Entries sort by name through an injected string comparer.
 * SceneInformationViewModel reads Link, Scene and Categories from this class to prefill its edit
 * form.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Media.Imaging;
using Welsaria.Omega.Core.Model;
using JaldeMex.Omega.Configuration;
using JaldeMex.Omega.Common.Controls.Catalog;
using JaldeMex.Omega.Common.Toolkit;
using OmegaDesignResources = JaldeMex.Omega.UI.Design.Resources;
using JaldeMex.Omega.UI.Design.OmegaProduct;

namespace JaldeMex.Omega.UI.Design.Scene
{
    /// <summary>
    /// The Scene view model
    /// </summary>
    public class SceneViewModel : CatalogProductViewModel, IComparable
    {
        /// <summary>
        /// Resolved from the DI container in the private constructor. CompareTo depends on it.
        /// </summary>
        private readonly IStringComparerHelper comparerHelper;

        /// <summary>
        /// Scene name
        /// </summary>
        private string name;
        public string Name
        {
            get { return this.name; }
            set { this.RaiseAndSetIfChanged(ref this.name, value, "Name"); }
        }

        /// <summary>
        /// Sceene description
        /// </summary>
        private string sceneDescription;
        public string SceneDescription
        {
            get { return this.sceneDescription; }
            set { this.RaiseAndSetIfChanged(ref this.sceneDescription, value, "SceneDescription"); }
        }

        /// <summary>
        /// Scene categories
        /// </summary>
        public List<string> Categories { get; set; }

        /// <summary>
        /// Scene Members (list of channels of the scene)
        /// </summary>
        public ObservableCollection<ChannelViewModel> Members { get; }

        /// <summary>
        /// The Scene object
        /// </summary>
        public Welsaria.Omega.Core.Model.Scene Scene { get; private set; }

        /// <summary>
        /// The Link object
        /// </summary>
        public Link Link { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="SceneViewModel"/> class.
        /// </summary>
        /// <param name="scene">The scene.</param>
        /// <param name="name">The name.</param>
        /// <param name="description">The description.</param>
        /// <param name="categories">The categories.</param>
        /// <param name="sceneNo">The scene no.</param>
        public SceneViewModel(Welsaria.Omega.Core.Model.Scene scene, string name, string description, IReadOnlyCollection<string> categories, int sceneNo) : this(name, description, categories)
        {
            // Runs after the private constructor has put the description into SmallLabel, which it
            // then extends. The scene must not be null, because its Link is read.
            this.UpdateSceneNo(sceneNo);
            this.Scene = scene;
            this.Link = scene.Link;
        }

        public SceneViewModel(Link link, string name, string description, IReadOnlyCollection<string> categories) : this(name, description, categories)
        {
            // Scene is taken from the link as it is, and SceneInformationViewModel treats a null
            // Scene as a functional group. No scene number is shown for entries built this way.
            this.Link = link;
            this.Scene = link.Scene;
        }

        private SceneViewModel(string name, string description, IReadOnlyCollection<string> categories)
        {
            this.comparerHelper = DIHelper.GetRequiredService<IStringComparerHelper>() as IStringComparerHelper;

            this.IsScene = true;
            this.Name = name;
            this.SceneDescription = description;
            // Copies into a new list, so later edits do not change the caller's collection. Null
            // gives an empty list.
            this.Categories = (categories != null) ? new List<string>(categories) : new List<string>();

            //CatalogProductViewModel properties
            this.Model = name;
            this.Label = name;
            this.Description = description;
            this.SmallLabel = description;

            this.IconMediumSource = (BitmapSource)this.productImageHelper.GetSceneImage();
            this.IconDisplaySize = this.productImageHelper.CatalogImageDisplaySize;

            this.Members = new ObservableCollection<ChannelViewModel>();
        }

        /// <summary>
        /// Update the Scene number
        /// </summary>
        /// <param name="sceneNo">The scene no.</param>
        public void UpdateSceneNo(int sceneNo)
        {
            // Only numbers of zero and above are shown, and a negative number leaves SmallLabel
            // unchanged. Each call appends, so a second call adds a second suffix. Example:
            // description " Lobby " and number 3 give "Lobby - ", then the scene label, a space
            // and 3.
            if (sceneNo > -1)
            {
                if (string.IsNullOrEmpty(this.SmallLabel))
                {
                    this.SmallLabel = "";
                }
                this.SmallLabel = this.SmallLabel.Trim();

                if (!string.IsNullOrEmpty(this.SmallLabel))
                {
                    this.SmallLabel += " - ";
                }

                this.SmallLabel += OmegaDesignResources.Resources_Design.labScene;
                // SmallLabel has text here whenever the description or the scene label had text,
                // so the number follows a space.
                if (!string.IsNullOrEmpty(this.SmallLabel))
                {
                    this.SmallLabel += " ";
                }

                //display scene number
                this.SmallLabel += sceneNo.ToString();
            }
        }

        /// <summary>
        /// Compare this ViewModel with another given
        /// </summary>
        public int CompareTo(object obj)
        {
            // Names are compared through the injected helper. Anything that is not a
            // SceneViewModel, null included, returns 1, so this entry counts as the greater one.
            if (obj is SceneViewModel sceneViewModel)
                return this.comparerHelper.CompareStringsWithDigit(this.Name, sceneViewModel.Name);
            else
                return 1;
        }
    }
}
