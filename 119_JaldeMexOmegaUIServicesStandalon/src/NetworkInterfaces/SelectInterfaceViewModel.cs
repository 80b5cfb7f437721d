/*
 * Presents the currently selected interface and the outcome of its connection test, both held by
 * an injected IInterfaceHelper. Start must be called before these values are live: it subscribes
 * to the helper's selection and test events, initialises the helper, publishes the current
 * selection and then enables the helper. Stop disables the helper and unsubscribes. The test
 * result is kept as a nullable flag that is cleared whenever the selection changes. It is exposed
 * as two booleans, so the view shows a check mark, a cross or nothing.
 */
using JaldeMex.Omega.Configuration;
using JaldeMex.Omega.Services.Standalone;
using JaldeMex.Omega.Common.Controls;
using JaldeMex.Omega.Common.Toolkit;
using System;
using System.Windows.Input;
using JaldeMex.Omega.Services;

namespace JaldeMex.Omega.UI.Services.Standalone.NetworkInterfaces
{
    /// <summary>
    /// Select interface view model
    /// </summary>
    public class SelectInterfaceViewModel : NotifyPropertyChangedBase
    {
        private readonly IInterfaceHelper _interfaceHelper;
        private readonly IInterfaceUIHelper _interfaceUIHelper;

        private ICommand _selectInterface;

        /// <summary>
        /// null means no result yet, so neither icon shows; true means passed and false means
        /// failed.
        /// </summary>
        private bool? _testResult;
        private string _testResultMessage;

        public ICommand SelectInterfaceCommand =>
            _selectInterface ?? (_selectInterface = new DelegateCommand(SelectInterfaceExecute));

        /// <summary>
        /// Get the info about the selected interface.
        /// </summary>
        public string SelectedInterfaceInfo =>
            _interfaceHelper.SelectedInterface != null
                ? $"{_interfaceHelper.SelectedInterface.Name} ({_interfaceHelper.SelectedInterface.Type})"
                : string.Empty;

        /// <summary>
        /// Return true if test pass
        /// </summary>
        public bool TestPassed => _testResult != null && _testResult.Value;

        /// <summary>
        /// Return true if test fail
        /// </summary>
        public bool TestFailed => _testResult != null && _testResult.Value == false;

        public string TestResultMessage => _testResultMessage;

        /// <summary>
        /// Basic constructor
        /// </summary>
        public SelectInterfaceViewModel()
        {
            _interfaceHelper = DIHelper.GetRequiredService<IInterfaceHelper>() as IInterfaceHelper;
            _interfaceUIHelper = DIHelper.GetRequiredService<IInterfaceUIHelper>() as IInterfaceUIHelper;
        }

        /// <summary>
        /// Handle the event on the view model.
        /// </summary>
        public void Start()
        {
            // Subscribes before Init, so any events Init raises are already handled; the helper is
            // enabled last, after the current selection has been published.
            _interfaceHelper.SelectedInterfaceChanged += SelectedInterfaceChanged;
            _interfaceHelper.TestCompleted += TestCompleted;
            _interfaceHelper.Init();

            OnPropertyChanged(nameof(SelectedInterfaceInfo));

            _interfaceHelper.Enabled = true;
        }

        /// <summary>
        /// Unsubscribe from events.
        /// </summary>
        public void Stop()
        {
            // Disables the helper before unsubscribing, the reverse of the order in Start.
            _interfaceHelper.Enabled = false;

            _interfaceHelper.SelectedInterfaceChanged -= SelectedInterfaceChanged;
            _interfaceHelper.TestCompleted -= TestCompleted;
        }

        /// <summary>
        /// Set the result of the test in the interface selection.
        /// </summary>
        private void TestCompleted(object sender, TestResultEventArgs e)
        {
            // With Result false, TestFailed becomes true and TestPassed false, so only the red
            // cross shows, with Message as its tooltip.
            _testResult = e.Result;
            _testResultMessage = e.Message;

            OnPropertyChanged(nameof(TestPassed));
            OnPropertyChanged(nameof(TestFailed));
            OnPropertyChanged(nameof(TestResultMessage));
        }

        /// <summary>
        /// Reset test result when a new interface has been seleted.
        /// </summary>
        private void SelectedInterfaceChanged(object sender, EventArgs e)
        {
            // Clearing to null hides both icons until the next TestCompleted arrives for the new
            // selection.
            _testResult = null;
            _testResultMessage = string.Empty;
            OnPropertyChanged(nameof(TestPassed));
            OnPropertyChanged(nameof(TestFailed));
            OnPropertyChanged(nameof(SelectedInterfaceInfo));
        }

        /// <summary>
        /// Open the interface selection interface
        /// </summary>
        private void SelectInterfaceExecute()
        {
            // The returned dialog result is ignored; any new selection reaches this panel only
            // through the helper's SelectedInterfaceChanged event.
            _interfaceUIHelper.ShowInterfaceSelectionModal();
        }
    }
}
