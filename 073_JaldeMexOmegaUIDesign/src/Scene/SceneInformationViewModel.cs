/*
 * Holds the state of the add or edit scene dialog and validates it. The parameterless constructor
 * prepares a new entry: the link type and template can be chosen, and each change of link type
 * refills the template list. The constructor that takes a SceneViewModel prepares an edit: the
 * type and template are locked, and the name, description and category flags are prefilled from
 * the scene. OK turns the checked flags into Categories and sets ButtonResult, and Cancel only
 * sets ButtonResult. Both commands then call CloseDialog, which the dialog host must supply.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using JaldeMex.Omega.Common.Controls;
using JaldeMex.Omega.Common.Toolkit;
using Welsaria.Omega.Core.Model;
using OmegaResources = JaldeMex.Omega.UI.Design.Resources;

namespace JaldeMex.Omega.UI.Design.Scene
{
    /// <summary>
    /// Scene Information View Model
    /// </summary>
	public class SceneInformationViewModel : NotifyPropertyChangedBase, IDataErrorInfo, ICloseDialogInvoker
	{
        /// <summary>
        /// Maps each link type to the resource text that the type combo box shows, so the box
        /// selects by key and displays the value.
        /// </summary>
        public IDictionary<LinkType, string> LinkTypes { get; } = new Dictionary<LinkType, string>
        {
            { LinkType.Scene, OmegaResources.Resources_Design.txtLinkTypeScene },
            { LinkType.Group, OmegaResources.Resources_Design.txtLinkTypeFunctional }
        };

        private LinkType linkType;
        /// <summary>
        /// A change raises PropertyChanged. In the new-entry dialog, that event refills Templates
        /// and resets SelectedTemplate.
        /// </summary>
        public LinkType LinkType
        {
            get { return this.linkType; }
            set { this.RaiseAndSetIfChanged(ref this.linkType, value, "LinkType"); }
        }

        /// <summary>
        /// Get-only and fixed by the constructor: true for a new entry and false when editing, so
        /// an existing link keeps its type.
        /// </summary>
        public bool IsLinkTypeEnabled { get; }

        private string name;
        /// <summary>
        /// Raises PropertyChanged on every set, even for the same value. The view validates this
        /// binding on each keystroke, which runs the indexer below.
        /// </summary>
        public string Name
        {
            get { return this.name; }
            set
            {
                this.name = value;
                this.OnPropertyChanged(nameof(this.Name));
            }
        }

        private string description;
        public string Description
        {
            get { return this.description; }
            set
            {
                this.description = value;
                this.OnPropertyChanged(nameof(this.Description));
            }
        }

        private Dictionary<SceneTemplate, string> templates;
        public Dictionary<SceneTemplate, string> Templates
        {
            get { return this.templates; }
            set
            {
                this.templates = value;
                this.OnPropertyChanged(nameof(this.Templates));
            }
        }
        
        private SceneTemplate selectedtemplate;
        public SceneTemplate SelectedTemplate
        {
            get { return this.selectedtemplate; }
            set
            {
                this.selectedtemplate = value;
                this.OnPropertyChanged(nameof(this.SelectedTemplate));
            }
        }

        /// <summary>
        /// Output list. Both constructors start it empty and only OkExecute fills it, so the edited
        /// scene's original strings are never carried over as they are.
        /// </summary>
        public List<string> Categories { get; set; }   

        /// <summary>
        /// These flags raise no change notification. The edit constructor sets them before the
        /// control assigns the view model as its data context. After that they change only through
        /// their two-way bindings.
        /// </summary>
        public bool IsHeating { get; set; }

        public bool IsBlinds { get; set; }

        public bool IsCooling { get; set; }

        public bool IsShutters { get; set; }

        public bool IsVentilation { get; set; }

        public bool IsLighting { get; set; }

        private string errorMessage;
        public string ErrorMessage
        {
            get { return this.errorMessage; }
            set
            {
                if (this.errorMessage == value)
                    return;

                this.errorMessage = value;
                this.OnPropertyChanged(nameof(this.ErrorMessage));
            }
        }

        private bool isTemplateEnabled;
        public bool IsTemplateEnabled
        {
            get { return this.isTemplateEnabled; }
            set
            {
                if (this.isTemplateEnabled == value)
                    return;

                this.isTemplateEnabled = value;
                this.OnPropertyChanged(nameof(this.IsTemplateEnabled));
            }
        }

        private bool isValid;
        /// <summary>
        /// Drives the OK button's IsEnabled and the two red error markers. It raises
        /// PropertyChanged only on an actual change.
        /// </summary>
        public bool IsValid
        {
            get
            {
                return this.isValid;
            }
            set
            {
                if (this.isValid == value)
                    return;

                this.isValid = value;
                this.OnPropertyChanged(nameof(this.IsValid));
            }
        }

        /// <summary>
        /// Null means no object-level error, so validation happens only per property, through the
        /// indexer.
        /// </summary>
        public string Error
        {
            get { return null; }
        }
        
        /// <summary>
        /// Validation has side effects here. For Name while it is null or empty, the indexer sets
        /// IsValid to false and publishes the resource error text. Any other query clears the
        /// message and sets IsValid to true. Example: clearing the name box sets IsValid to false,
        /// which disables OK, and typing one character sets it back to true.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                if (columnName == "Name" && string.IsNullOrEmpty(this.Name))
                {
                    this.IsValid = false;
                    this.ErrorMessage = OmegaResources.Resources_Design.txtErrorNameField;
                    return this.ErrorMessage;
                }

                this.ErrorMessage = string.Empty;
                this.IsValid = true;
                return null;
            }
        }

        private ICommand ok;
        public ICommand Ok
        {
            get
            {
                // The command is created on first read and then reused, so the bindings always
                // receive the same instance.
                return this.ok ??
                   (this.ok = new DelegateCommand(this.OkExecute));
            }
        }

        private ICommand cancel;
        public ICommand Cancel
        {
            get
            {
                return this.cancel ??
                   (this.cancel = new DelegateCommand(this.CancelExecute));
            }
        }

        /// <summary>
        /// Starts as Cancel in both constructors, so a dialog closed without OK reports Cancel.
        /// </summary>
        public DialogButtonResult ButtonResult { get; set; }

        public Action CloseDialog { get; set; }

        /// <summary>
        /// FillTemplates is called directly here because the handler that refills templates on a
        /// LinkType change is attached only afterwards.
        /// </summary>
        public SceneInformationViewModel()
        {
            this.ButtonResult = DialogButtonResult.Cancel;
            this.IsLinkTypeEnabled = true;
            this.Categories = new List<string>();
            this.IsTemplateEnabled = true;

            // At first the scene is the default value
            this.LinkType = LinkType.Scene;
            this.FillTemplates();

            this.PropertyChanged += this.SceneInformationViewModel_PropertyChanged;
        }

        /// <summary>
        /// The scene must not be null, and the control sends null to the parameterless constructor
        /// instead. A link without a Scene counts as a functional group. No handler is attached and
        /// FillTemplates is not called, so Templates stays null and the disabled template box stays
        /// empty.
        /// </summary>
        public SceneInformationViewModel(SceneViewModel scene)
        {
            this.ButtonResult = DialogButtonResult.Cancel;

            this.LinkType = (scene.Scene != null) ? LinkType.Scene : LinkType.Group;
            this.IsLinkTypeEnabled = false;
            this.Name = scene.Link.Name;
            this.Description = scene.Link.Description;

            // Check the user's categories
            foreach (string item in scene.Categories)
            {
                // Names must match exactly, including case. A stored string that matches no
                // category sets no flag, so OK drops it when it rebuilds Categories from the
                // flags.
                if (item.Equals(SceneCategories.Heating.ToString()))
                    this.IsHeating = true;
                if (item.Equals(SceneCategories.Blinds.ToString()))
                    this.IsBlinds = true;
                if (item.Equals(SceneCategories.Cooling.ToString()))
                    this.IsCooling = true;
                if (item.Equals(SceneCategories.Ventilation.ToString()))
                    this.IsVentilation = true;
                if (item.Equals(SceneCategories.Shutters.ToString()))
                    this.IsShutters = true;
                if (item.Equals(SceneCategories.Lighting.ToString()))
                    this.IsLighting = true;
            }

            this.IsTemplateEnabled = false;
            this.Categories = new List<string>();
        }

        /// <summary>
        /// Attached only in the new-entry constructor, so only that dialog refills templates when
        /// the type changes.
        /// </summary>
        private void SceneInformationViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(this.LinkType))
                this.FillTemplates();
        }

        private void FillTemplates()
        {
            // Scenes get eleven entries: none, entering or leaving the building, and light on or
            // off and blinds up or down, each for the building or for a floor.
            if (this.LinkType == LinkType.Scene)
            {
                this.Templates = new Dictionary<SceneTemplate, string>
                {
                    { SceneTemplate.None, OmegaResources.Resources_Design.txtNone },
                    { SceneTemplate.LeaveBuilding, OmegaResources.Resources_Design.txtLeaveBuilding },
                    { SceneTemplate.EnterBuilding, OmegaResources.Resources_Design.txtEnterBuilding },

                    { SceneTemplate.LightOffBuilding, OmegaResources.Resources_Design.txtLightOffBuilding },
                    { SceneTemplate.LightOnBuilding, OmegaResources.Resources_Design.txtLightOnBuilding },
                    { SceneTemplate.LightOffFloor, OmegaResources.Resources_Design.txtLightOffFloor },
                    { SceneTemplate.LightOnFloor, OmegaResources.Resources_Design.txtLightOnFloor },

                    { SceneTemplate.BlindDownBuilding, OmegaResources.Resources_Design.txtBlindDownBuilding },
                    { SceneTemplate.BlindUpBuilding, OmegaResources.Resources_Design.txtBlindUpBuilding },
                    { SceneTemplate.BlindDownFloor, OmegaResources.Resources_Design.txtBlindDownFloor },
                    { SceneTemplate.BlindUpFloor, OmegaResources.Resources_Design.txtBlindUpFloor },
                };
            }
            else
            {
                // Functional groups get five entries. The light and blind entries reuse the Off
                // and Down keys under labels that name only the device and its scope.
                this.Templates = new Dictionary<SceneTemplate, string>
                {
                    { SceneTemplate.None, OmegaResources.Resources_Design.txtNone },

                    { SceneTemplate.LightOffBuilding, OmegaResources.Resources_Design.txtLightBuilding },
                    { SceneTemplate.LightOffFloor, OmegaResources.Resources_Design.txtLightFloor },

                    { SceneTemplate.BlindDownBuilding, OmegaResources.Resources_Design.txtBlindBuilding },
                    { SceneTemplate.BlindDownFloor, OmegaResources.Resources_Design.txtBlindFloor },
                };
            }

            // Takes the key of the first entry the dictionary enumerates, so every refill discards
            // the previous template choice.
            this.SelectedTemplate = this.Templates.ElementAt(0).Key;
        }

        private void OkExecute()
        {
            // ButtonResult becomes OK before categories are added and the dialog closes. Names are
            // appended in a fixed order. Example: with Lighting and Heating checked, Categories
            // holds Heating and then Lighting.
            this.ButtonResult = DialogButtonResult.OK;

            if (this.IsHeating)
                this.Categories.Add(SceneCategories.Heating.ToString());
            if (this.IsBlinds)
                this.Categories.Add(SceneCategories.Blinds.ToString());
            if (this.IsCooling)
                this.Categories.Add(SceneCategories.Cooling.ToString());
            if (this.IsVentilation)
                this.Categories.Add(SceneCategories.Ventilation.ToString());
            if (this.IsShutters)
                this.Categories.Add(SceneCategories.Shutters.ToString());
            if (this.IsLighting)
                this.Categories.Add(SceneCategories.Lighting.ToString());

            if (this.CloseDialog == null)
                throw new NullReferenceException("CloseDialog action is null");
            this.CloseDialog();
        }

        private void CancelExecute()
        {
            this.ButtonResult = DialogButtonResult.Cancel;
            if (this.CloseDialog == null)
                throw new NullReferenceException("CloseDialog action is null");
            this.CloseDialog();
        }
    }
}
