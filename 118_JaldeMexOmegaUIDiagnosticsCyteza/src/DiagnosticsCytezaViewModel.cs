/*
 * Coordinates the three diagnostics tools and the guide. Load takes the current installation,
 * subscribes to OpenToolEventMessage, and builds the three tool view models around one shared
 * DevicesHelper plus the wizard view model. It then restores the last tool from a per-installation
 * blob, and Dispose saves that blob and unsubscribes. Tool choices arrive from the toggle buttons
 * through SelectToolCommand or from the guide through the aggregator, and both end in SelectTool,
 * which sets SelectedViewModel for the view's ContentControl. Load must run before any command or
 * message, since every tool view model is created there.
 */
using System;
using System.Windows.Input;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Services;
using JaldeMex.Omega.Services.Events;
using JaldeMex.Omega.Services.ProjectManagement;
using JaldeMex.Omega.UI.Diagnostics.Cyteza.Event;
using JaldeMex.Omega.UI.Diagnostics.Cyteza.Helpers;
using JaldeMex.Omega.UI.Diagnostics.Cyteza.Model;
using JaldeMex.Omega.UI.Diagnostics.Cyteza.Tools.IdentifyDevice;
using JaldeMex.Omega.UI.Diagnostics.Cyteza.Tools.ScanBusDevices;
using JaldeMex.Omega.UI.Diagnostics.Cyteza.Tools.ScanBusMessages;
using JaldeMex.Omega.UI.Diagnostics.Cyteza.Wizard;

using UiState = JaldeMex.Omega.Services.ProjectManagement.UiState;

namespace JaldeMex.Omega.UI.Diagnostics.Cyteza
{
    public class DiagnosticsCytezaViewModel : NotifyPropertyChangedBase, IDisposable
    {
        #region Members

        private Welsaria.Omega.Core.Model.Installation installation;
        /// <summary>
        /// Token returned by Subscribe in Load; Dispose hands it back to UnSubscribe.
        /// </summary>
        private Subscription<OpenToolEventMessage> toolSelectionToken;

        private object selectedViewModel;
        /// <summary>
        /// Project name captured at Load, from the blob or from the current project; SaveDataToBlob
        /// writes only while the current project still has this name.
        /// </summary>
        private string projectName;
        private ScanBusDevicesViewModel scanBusDevicesViewModel;
        private IdentifyDeviceViewModel identifyDeviceViewModel;
        private ScanBusMessagesViewModel scanBusMessagesViewModel;

        private WizardControlViewModel wizardControlViewModel;
        #endregion

        #region Public properties

        /// <summary>
        /// Object shown by ContentControlSelectedTool; null makes the "Select a tool" hint visible.
        /// The reference check skips redundant notifications.
        /// </summary>
        public object SelectedViewModel
        {
            get => selectedViewModel;
            set
            {
                if (selectedViewModel == value)
                {
                    return;
                }

                selectedViewModel = value;
                OnPropertyChanged(nameof(SelectedViewModel));
            }
        }

        #endregion

        #region Private commands

        private ICommand selectToolCommand;


        /// <summary>
        /// Created lazily once and reused; the three ToggleButtons pass their DiagnosticToolType as
        /// the parameter.
        /// </summary>
        public ICommand SelectToolCommand =>
            selectToolCommand ?? (selectToolCommand = new DelegateCommand<DiagnosticToolType>(SelectedToolExecute));

        #endregion

        /// <summary>
        /// Null until Load assigns it; the notification lets the WizardControl DataContext binding
        /// pick it up.
        /// </summary>
        public WizardControlViewModel WizardControlViewModel
        {
            get => wizardControlViewModel;
            set
            {
                if (wizardControlViewModel == value)
                {
                    return;
                }

                wizardControlViewModel = value;
                OnPropertyChanged(nameof(WizardControlViewModel));
            }
        }


        #region Private Methods

        public void Load()
        {
            installation = ProjectManagerService.CurrentProject.Installation;
            toolSelectionToken = EventAggregator.Instance.Subscribe<OpenToolEventMessage>(OpenTool);
            // One helper instance is shared by all three tools.
            var helper = new DevicesHelper();

            scanBusDevicesViewModel = new ScanBusDevicesViewModel(helper);
            identifyDeviceViewModel = new IdentifyDeviceViewModel(helper);
            scanBusMessagesViewModel = new ScanBusMessagesViewModel(helper);
            WizardControlViewModel = new WizardControlViewModel();

            // Runs last because it selects among the view models created just above.
            RetrieveDataFromBlob();
        }

        public void Dispose()
        {
            // Saves before unsubscribing; it relies on the tool view models created in Load.
            SaveDataToBlob();
            EventAggregator.Instance.UnSubscribe(toolSelectionToken);
        }

        /// <summary>
        /// Maps the shown view model back to the enum stored in the blob. Checks run in order and
        /// later matches overwrite earlier ones. For the identify tool, the inner selection refines
        /// the value: an inner ProgModeIdentificationViewModel yields IdentificationLine, and no
        /// inner match leaves Identification. Anything else, including null, gives None.
        /// </summary>
        private DiagnosticToolType GetEnumFromViewModel()
        {
            var tool = DiagnosticToolType.None;

            if (selectedViewModel is ScanBusMessagesViewModel)
            {
                tool = DiagnosticToolType.BusMonitoring;
            }

            if (selectedViewModel is ScanBusDevicesViewModel)
            {
                tool = DiagnosticToolType.ScanLine;
            }

            if (selectedViewModel is IdentifyDeviceViewModel identifyDeviceViewModel)
            {
                tool = DiagnosticToolType.Identification;
                if (identifyDeviceViewModel.SelectedViewModel is BusMessagesIdentificationViewModel)
                {
                    tool = DiagnosticToolType.IdentificationBus;
                }

                if (identifyDeviceViewModel.SelectedViewModel is IndividualAddressCheckViewModel)
                {
                    tool = DiagnosticToolType.IdentificationIndividual;
                }

                if (identifyDeviceViewModel.SelectedViewModel is ProgModeIdentificationViewModel)
                {
                    tool = DiagnosticToolType.IdentificationLine;
                }
            }

            return tool;
        }

        private void RetrieveDataFromBlob()
        {
            // The blob is keyed by the installation and a fixed identifier, so each installation
            // keeps its own last tool.
            var savedToolBlob = ProjectManagerService.GetBlob<ValidationDto>(installation,
                UiState.BlobIdentifiers.GetValidationSelectedToolBlobId());

            // With no saved blob, the current project's name is kept so the first save is allowed.
            if (savedToolBlob == null)
            {
                projectName = ProjectManagerService.CurrentProject.Project.ProjectName;
                return;
            }

            var toolDto = (ValidationDto)savedToolBlob;
            projectName = toolDto.ProjectName;

            // All four identification values show the identify tool and pass the exact value to
            // its OpenTool, with false meaning not opened from the guide. None leaves nothing
            // selected, and any other value throws.
            switch (toolDto.Tool)
            {
                case DiagnosticToolType.ScanLine:
                    SelectedViewModel = scanBusDevicesViewModel;
                    break;
                case DiagnosticToolType.Identification:
                case DiagnosticToolType.IdentificationLine:
                case DiagnosticToolType.IdentificationIndividual:
                case DiagnosticToolType.IdentificationBus:
                    SelectedViewModel = identifyDeviceViewModel;
                    identifyDeviceViewModel.OpenTool(toolDto.Tool, false);
                    break;
                case DiagnosticToolType.BusMonitoring:
                    SelectedViewModel = scanBusMessagesViewModel;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
                case DiagnosticToolType.None:
                    break;
            }

            selectedTool = toolDto.Tool;
        }

        private void SaveDataToBlob()
        {
            // Saving needs a current project whose name matches the one captured at Load;
            // otherwise nothing is written.
            if (ProjectManagerService.CurrentProject == null)
            {
                return;
            }

            if (ProjectManagerService.CurrentProject.Project is null ||
                ProjectManagerService.CurrentProject.Project.ProjectName != projectName)
            {
                return;
            }

            // Each tool stores its own state before the selected-tool blob is written.
            identifyDeviceViewModel.SaveCurrentData();
            scanBusDevicesViewModel.SaveCurrentData();
            scanBusMessagesViewModel.SaveCurrentData();

            var blob = new ValidationDto
            {
                ProjectName = ProjectManagerService.CurrentProject.Project.ProjectName,
                Tool = GetEnumFromViewModel()
            };


            ProjectManagerService.SaveBlob(installation, UiState.BlobIdentifiers.GetValidationSelectedToolBlobId(),
                blob);
        }

        /// <summary>
        /// Last tool chosen through SelectTool, or None when nothing is selected; it drives the
        /// toggle behaviour below.
        /// </summary>
        private DiagnosticToolType selectedTool;

        private void SelectedToolExecute(DiagnosticToolType tool)
        {
            SelectTool(tool);
        }

        /// <summary>
        /// Selecting the tool that is already selected toggles it off: clicking ScanLine twice
        /// gives SelectedViewModel null and selectedTool None. Otherwise the switch shows the
        /// matching view model, and fromWizard reaches the identify tool's OpenTool and the
        /// bus-message tool's OpenedFromWizard. selectedTool changes only after the switch, so an
        /// unknown value throws without changing anything.
        /// </summary>
        private void SelectTool(DiagnosticToolType tool, bool fromWizard = false)
        {
            if (selectedTool == tool)
            {
                SelectedViewModel = null;
                selectedTool = DiagnosticToolType.None;
                return;
            }

            switch (tool)
            {
                case DiagnosticToolType.None:
                    SelectedViewModel = null;
                    break;
                case DiagnosticToolType.ScanLine:
                    SelectedViewModel = scanBusDevicesViewModel;
                    break;
                case DiagnosticToolType.Identification:
                    SelectedViewModel = identifyDeviceViewModel;
                    // Plain Identification shows the identify tool with its inner selection
                    // cleared.
                    identifyDeviceViewModel.SelectedViewModel = null;
                    break;
                case DiagnosticToolType.IdentificationLine:
                    SelectedViewModel = identifyDeviceViewModel;
                    identifyDeviceViewModel.OpenTool(tool, fromWizard);
                    break;
                case DiagnosticToolType.IdentificationIndividual:
                    SelectedViewModel = identifyDeviceViewModel;
                    identifyDeviceViewModel.OpenTool(tool, fromWizard);
                    break;
                case DiagnosticToolType.IdentificationBus:
                    SelectedViewModel = identifyDeviceViewModel;
                    identifyDeviceViewModel.OpenTool(tool, fromWizard);
                    break;
                case DiagnosticToolType.BusMonitoring:
                    // The flag is set before the view model is shown.
                    scanBusMessagesViewModel.OpenedFromWizard = fromWizard;
                    SelectedViewModel = scanBusMessagesViewModel;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            selectedTool = tool;
        }

        /// <summary>
        /// Handles OpenToolEventMessage from the guide. Because SelectTool toggles, a message
        /// naming the tool already selected closes it. For identification sub-tools, the matching
        /// inner view model's CleanOnBack runs after selection. For BusMonitoring, a scan starts
        /// when StartScanCanExecute allows it.
        /// </summary>
        private void OpenTool(JaldeMex.Omega.UI.Diagnostics.Cyteza.Event.OpenToolEventMessage message)
        {
            SelectTool(message.Tool, true);

            if (message.Tool == DiagnosticToolType.IdentificationLine)
            {
                identifyDeviceViewModel.ProgModeIdentificationViewModel.CleanOnBack();
            }

            if (message.Tool == DiagnosticToolType.IdentificationBus)
            {
                identifyDeviceViewModel.BusMessagesIdentificationViewModel.CleanOnBack();
            }

            if (message.Tool == DiagnosticToolType.IdentificationIndividual)
            {
                identifyDeviceViewModel.IndividualAddressCheckViewModel.CleanOnBack();
            }

            if (message.Tool == DiagnosticToolType.BusMonitoring && scanBusMessagesViewModel.StartScanCanExecute())
            {
                scanBusMessagesViewModel.StartScanBusWork();
            }
        }

        #endregion
    }
}
