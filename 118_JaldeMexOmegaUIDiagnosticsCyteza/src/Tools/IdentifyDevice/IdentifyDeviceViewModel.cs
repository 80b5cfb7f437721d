/*
 * Hosts the three device-identification tools and shows one at a time through SelectedViewModel,
 * where null means the tool-selection screen. The constructor reads the saved blob for the current
 * installation, prefills the address and line to scan, and reselects the saved tool. One
 * CancellationTokenSource is shared by whichever tool is active. It is replaced whenever a tool is
 * opened or the view is reselected, and its token is passed to that tool as ExternalToken. Going
 * back, leaving or deselecting cancels it. SaveCurrentData writes the active tool and every tool's
 * results back to the same blob.
 */
using System;
using System.Threading;
using System.Windows.Input;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Services.ProjectManagement;
using JaldeMex.Omega.Services.ProjectManagement.UiState;
using JaldeMex.Omega.UI.Diagnostics.Cyteza.Helpers;
using JaldeMex.Omega.UI.Diagnostics.Cyteza.Model;
using JaldeMex.Omega.UI.Diagnostics.Cyteza.Tools.IdentifyDevice.Model;
using Welsaria.Omega.Core.Model;

namespace JaldeMex.Omega.UI.Diagnostics.Cyteza.Tools.IdentifyDevice
{
    public class IdentifyDeviceViewModel : NotifyPropertyChangedBase
    {
        private readonly Installation installation;
        private ICommand openIndivAddCheckCommand;
        private ICommand openProgModeIdentCommand;
        private ICommand openBusMessagesIdentCommand;
        private ICommand backToSelectionCommand;
        /// <summary>
        /// Its runtime type decides which tool receives a new token and which DiagnosticToolType is
        /// saved.
        /// </summary>
        private object selectedViewModel;
        /// <summary>
        /// Taken from the saved data when there is any, otherwise from the current project.
        /// SaveCurrentData compares it with the current project name.
        /// </summary>
        private readonly string projectName;
        private readonly string individualAddToScan;
        private readonly string lineToScan;
        private bool openedFromWizard;
        /// <summary>
        /// Replaced rather than reset, because a cancelled source stays cancelled and could not
        /// give a usable token to the next tool.
        /// </summary>
        private CancellationTokenSource cts;

        public readonly BusMessagesIdentificationViewModel BusMessagesIdentificationViewModel;
        public readonly IndividualAddressCheckViewModel IndividualAddressCheckViewModel;
        public readonly ProgModeIdentificationViewModel ProgModeIdentificationViewModel;

        public object SelectedViewModel
        {
            get { return selectedViewModel; }
            set
            {
                selectedViewModel = value;
                OnPropertyChanged(nameof(SelectedViewModel));
            }
        }

        public bool OpenedFromWizard
        {
            get { return openedFromWizard; }
            set
            {
                openedFromWizard = value;
                OnPropertyChanged(nameof(OpenedFromWizard));
            }
        }

        public IdentifyDeviceViewModel(IDevicesHelper devicesHelper)
        {
            // Must be set before LoadPreviousData, which reads the blob stored for this
            // installation.
            installation = ProjectManagerService.CurrentProject.Installation;
            cts = new CancellationTokenSource();
            var savedData = LoadPreviousData();
            projectName = savedData != null ? savedData.ProjectName : ProjectManagerService.CurrentProject.Project.ProjectName;
            // With no saved data, or saved data without an individual device, the check tool is
            // prefilled with "1.1.1".
            individualAddToScan = savedData?.IndividualDevice == null ? "1.1.1" : savedData.IndividualDevice.Address;
            // The saved LineScanned is used only when ProgMoDevices was saved. For example, saved
            // data with a null ProgMoDevices still gives "1.1".
            lineToScan = savedData?.ProgMoDevices == null ? "1.1" : savedData.LineScanned;
            BusMessagesIdentificationViewModel = new BusMessagesIdentificationViewModel(savedData?.BusMessagesDevices, devicesHelper);
            IndividualAddressCheckViewModel = new IndividualAddressCheckViewModel(individualAddToScan, savedData?.IndividualDevice, devicesHelper);
            ProgModeIdentificationViewModel = new ProgModeIdentificationViewModel(lineToScan, savedData?.ProgMoDevices, devicesHelper);
            // The restored tool gets no ExternalToken here. It receives one when
            // DiagnosticToolChanged(true) or OpenTool runs.
            if (savedData != null)
            {
                switch (savedData.SelectedTool)
                {
                    case DiagnosticToolType.None:
                        break;
                    case DiagnosticToolType.IdentificationIndividual:
                        SelectedViewModel = IndividualAddressCheckViewModel;
                        return;
                    case DiagnosticToolType.IdentificationLine:
                        SelectedViewModel = ProgModeIdentificationViewModel;
                        return;
                    case DiagnosticToolType.IdentificationBus:
                        SelectedViewModel = BusMessagesIdentificationViewModel;
                        return;
                    default:
                        // An unrecognised stored tool value makes the constructor throw, so the
                        // view model is never built.
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// Each command is created on first access and then cached in its field.
        /// </summary>
        public ICommand OpenIndivAddCheckCommand => openIndivAddCheckCommand ?? (openIndivAddCheckCommand = new DelegateCommand(OpenIndivAddCheckExecute));
        public ICommand OpenProgModeIdentCommand => openProgModeIdentCommand ?? (openProgModeIdentCommand = new DelegateCommand(OpenProgModeIdentExecute));
        public ICommand OpenBusMessagesIdentCommand => openBusMessagesIdentCommand ?? (openBusMessagesIdentCommand = new DelegateCommand(OpenBusMessagesIdentExecute));
        public ICommand BackToSelectionCommand => backToSelectionCommand ?? (backToSelectionCommand = new DelegateCommand(BackToSelectionExecute));

        private void OpenIndivAddCheckExecute()
        {
            OpenTool(DiagnosticToolType.IdentificationIndividual);
        }

        private void OpenProgModeIdentExecute()
        {
            OpenTool(DiagnosticToolType.IdentificationLine);
        }

        private void OpenBusMessagesIdentExecute()
        {
            OpenTool(DiagnosticToolType.IdentificationBus);
        }

        /// <summary>
        /// A fresh source is created on every open, so a cancellation from the previous session
        /// cannot stop the new tool's work. The individual check tool is the only one not told
        /// about the wizard. None replaces the source and sets OpenedFromWizard but leaves the
        /// current selection unchanged.
        /// </summary>
        public void OpenTool(DiagnosticToolType tool, bool fromWizard = false)
        {
            cts = new CancellationTokenSource();
            OpenedFromWizard = fromWizard;
            switch (tool)
            {
                case DiagnosticToolType.None:
                    break;
                case DiagnosticToolType.IdentificationIndividual:
                    IndividualAddressCheckViewModel.ExternalToken = cts.Token;
                    SelectedViewModel = IndividualAddressCheckViewModel;
                    break;
                case DiagnosticToolType.IdentificationLine:
                    ProgModeIdentificationViewModel.ExternalToken = cts.Token;
                    ProgModeIdentificationViewModel.OpenedFromWizard = fromWizard;
                    SelectedViewModel = ProgModeIdentificationViewModel;
                    break;
                case DiagnosticToolType.IdentificationBus:
                    BusMessagesIdentificationViewModel.ExternalToken = cts.Token;
                    BusMessagesIdentificationViewModel.OpenedFromWizard = fromWizard;
                    SelectedViewModel = BusMessagesIdentificationViewModel;
                    break;
            }
        }

        public void BackToSelectionExecute()
        {
            // Cancels first so that running work stops before CleanOnBack clears the results. All
            // three tools are cleaned, not only the active one.
            cts.Cancel();
            SelectedViewModel = null;
            IndividualAddressCheckViewModel.CleanOnBack();
            ProgModeIdentificationViewModel.CleanOnBack();
            BusMessagesIdentificationViewModel.CleanOnBack();
        }

        /// <summary>
        /// Cancels running work but keeps SelectedViewModel, so the same tool is still selected
        /// when the view is shown again.
        /// </summary>
        public void LeaveView()
        {
            cts.Cancel();
        }

        /// <summary>
        /// Deselection only cancels. Selection creates a new source and gives its token to
        /// whichever tool is shown; with no tool selected, only the source is replaced.
        /// </summary>
        public void DiagnosticToolChanged(bool isSelected)
        {
            if (!isSelected)
            {
                cts.Cancel();
                return;
            }
            cts = new CancellationTokenSource();
            switch (selectedViewModel)
            {
                case IndividualAddressCheckViewModel individualAddressCheckViewModel:
                    individualAddressCheckViewModel.ExternalToken = cts.Token;
                    break;

                case ProgModeIdentificationViewModel progModeIdentificationViewModel:
                    progModeIdentificationViewModel.ExternalToken = cts.Token;
                    break;

                case BusMessagesIdentificationViewModel busMessagesIdentificationViewModel:
                    busMessagesIdentificationViewModel.ExternalToken = cts.Token;
                    break;
            }
        }

        /// <summary>
        /// Returns None when the selection screen is shown, so that state is saved and later
        /// restored as no tool.
        /// </summary>
        private DiagnosticToolType GetEnumFromViewModel()
        {
            var type = DiagnosticToolType.None;
            if (selectedViewModel is IndividualAddressCheckViewModel)
            {
                type = DiagnosticToolType.IdentificationIndividual;
            }
            if (selectedViewModel is ProgModeIdentificationViewModel)
            {
                type = DiagnosticToolType.IdentificationLine;
            }
            if (selectedViewModel is BusMessagesIdentificationViewModel)
            {
                type = DiagnosticToolType.IdentificationBus;
            }
            return type;
        }

        private IdentifyDeviceDto LoadPreviousData()
        {
            // The constructor treats a null result as having no saved data.
            return (IdentifyDeviceDto)ProjectManagerService.GetBlob<IdentifyDeviceDto>(
                installation, BlobIdentifiers.GetValidationIdentifyDevBlobId());
        }

        public void SaveCurrentData()
        {
            // Skips saving when the current project name differs from projectName. Because
            // projectName comes from the saved data when present, saving also stops if that stored
            // name no longer matches the current project.
            if (projectName != ProjectManagerService.CurrentProject.Project.ProjectName)
            {
                return;
            }
            // LineScanned stores the tool's current LineToScan even if no devices were found. On
            // load it is used only when ProgMoDevices is not null.
            var dataToSave = new IdentifyDeviceDto
            {
                SelectedTool = GetEnumFromViewModel(),
                ProjectName = projectName,
                IndividualDevice = IndividualAddressCheckViewModel.GetFoundDevice(),
                LineScanned = ProgModeIdentificationViewModel.LineToScan,
                ProgMoDevices = ProgModeIdentificationViewModel.GetFoundDevices(),
                BusMessagesDevices = BusMessagesIdentificationViewModel.GetFoundDevices()
            };
            ProjectManagerService.SaveBlob(installation, BlobIdentifiers.GetValidationIdentifyDevBlobId(),dataToSave);
        }
    }
}
