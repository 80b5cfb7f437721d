/*
 * Backs the add/edit form for an IP tunnelling interface. Bound fields are validated through
 * IDataErrorInfo, and each failing field's message is kept in Messages, keyed by property name.
 * IsValid enables both the test and OK commands only while that dictionary is empty. The test
 * command resolves Server and opens a CYTEZA Falcon tunnelling connection on a worker thread,
 * reporting through TestResult and TestSucceeded. OK resolves the address if nothing has set
 * IpAddress yet, then sets ButtonResult and calls CloseModal, which the owner must assign
 * beforehand.
 */
using JaldeMex.Omega.Common.Controls;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Configuration;
using JaldeMex.Omega.Services.Standalone.EtsManagement;
using JaldeMex.Omega.Services.Standalone.Helper;
using JaldeMex.Omega.UI.Services.Standalone.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace JaldeMex.Omega.UI.Services.Standalone.NetworkInterfaces
{
    /// <summary>
    /// ViewModel for the Interface Add modal
    /// </summary>
    public class AddInterfaceViewModel : NotifyPropertyChangedBase, IDataErrorInfo
    {
        /// <summary>
        /// Default port text for new interfaces; the edit constructor overwrites it with the stored
        /// port.
        /// </summary>
        private const string DefaultPort = "3671";
        private string name;
        private string server;
        private string individualAddress;
        private string port;
        private bool useNat;
        /// <summary>
        /// True while a connection attempt runs; TestConnectionCanExecute uses it to refuse a
        /// second concurrent test.
        /// </summary>
        private bool isTesting;
        private string testResult;
        private bool testSucceeded;
        /// <summary>
        /// The command fields are created lazily on first get and then reused, so bound buttons
        /// always get the same instance.
        /// </summary>
        private ICommand testConnectionCommand;
        private ICommand okCommand;
        private ICommand cancelCommand;
        private readonly ICytezaHelper cytezaHelper;
        private readonly IDialogService dialogService;

        /// <summary>
        /// Starts as Cancel in the constructor and becomes OK only in OkExecute, so a close by any
        /// other path reports Cancel.
        /// </summary>
        public DialogButtonResult ButtonResult { get; set; }

        /// <summary>
        /// To close the modal dialog
        /// </summary>
        public Action CloseModal { get; set; }

        /// <summary>
        /// Gets or sets the IP Address
        /// </summary>
        public IPAddress IpAddress { get; set; }

        /// <summary>
        /// Gets or sets the name of the interface
        /// </summary>
        public string? Name
        {
            get
            {
                return name;
            }
            set
            {
                // Each setter in this class raises PropertyChanged only when the value really
                // differs, so assigning an identical value stays silent.
                if (name != value)
                {
                    name = value;
                    OnPropertyChanged(nameof(Name));
                }
            }
        }

        /// <summary>
        /// Gets or sets the server
        /// </summary>
        public string? Server
        {
            get
            {
                return server;
            }
            set
            {
                if (server != value)
                {
                    server = value;
                    IpAddress = null;
                    OnPropertyChanged(nameof(Server));
                }
            }
        }

        /// <summary>
        /// Gets or sets the individual address
        /// </summary>
        public string? IndividualAddress
        {
            get
            {
                return individualAddress;
            }
            set
            {
                if (individualAddress != value)
                {
                    individualAddress = value;
                    OnPropertyChanged(nameof(IndividualAddress));
                }
            }
        }

        /// <summary>
        /// Gets or sets the port
        /// </summary>
        public string? Port
        {
            get
            {
                return port;
            }
            set
            {
                if (port != value)
                {
                    port = value;
                    OnPropertyChanged(nameof(Port));
                }
            }
        }

        /// <summary>
        /// Gets a boolean value indicating whether to use the CytezaNetIp NAT
        /// </summary>
        public bool UseNat
        {
            get
            {
                return useNat;
            }
            set
            {
                if (useNat != value)
                {
                    useNat = value;
                    OnPropertyChanged(nameof(UseNat));
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether connection is in progress or not
        /// </summary>
        public bool IsTesting
        {
            get
            {
                return isTesting;
            }
            set
            {
                if (isTesting != value)
                {
                    isTesting = value;
                    OnPropertyChanged(nameof(IsTesting));
                }
            }
        }

        /// <summary>
        /// Gets or sets the result of the connection test
        /// </summary>
        public string TestResult
        {
            get
            {
                return testResult;
            }
            set
            {
                if (testResult != value)
                {
                    testResult = value;
                    OnPropertyChanged(nameof(TestResult));
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the connection has been successful or not
        /// </summary>
        public bool TestSucceeded
        {
            get
            {
                return testSucceeded;
            }
            set
            {
                if (testSucceeded != value)
                {
                    testSucceeded = value;
                    OnPropertyChanged(nameof(TestSucceeded));
                }
            }
        }

        /// <summary>
        /// Test the connection with the provided IP address and port
        /// </summary>
        public ICommand TestConnectionCommand
        {
            get
            {
                return testConnectionCommand ??= new DelegateCommand(TextConnectionExecute, TestConnectionCanExecute);
            }
        }

        private bool TestConnectionCanExecute()
        {
            return !IsTesting && IsValid();
        }

        private void TextConnectionExecute()
        {
            // The call is not awaited, so the command handler returns while the test continues in
            // the background.
            TestConnectionAsync();
        }

        /// <summary>
        /// Start the connection test
        /// </summary>
        private async void TestConnectionAsync()
        {
            // Clears the previous outcome before the worker starts, so an old message isn't shown
            // beside the new attempt.
            TestResult = string.Empty;
            IsTesting = true;
            this.InvalidateRequerySuggested();
            await Task.Run(() =>
            {
                // A literal address is used as typed. Anything else goes through DNS and only the
                // first returned address is tested.
                var isIpAddress = IPAddress.TryParse(Server, out IPAddress? ip);
                try
                {
                    // A lookup that throws, or an empty result whose indexing throws, ends the
                    // test here with the failure text plus the exception message.
                    IpAddress = isIpAddress ? ip : Dns.GetHostAddresses(Server)[0];
                }
                catch (Exception ex)
                {
                    TestSucceeded = false;
                    TestResult = Resources_StandAlone.txtInterfaceConnectionFail + " - " + ex.Message;
                    IsTesting = false;
                    this.InvalidateRequerySuggested();
                    return;
                }

                // The bus is disposed when the lambda ends, after the finally block, so a
                // successful test doesn't keep the connection. It uses UDP tunnelling with the
                // form's NAT flag.
                using var cytezaBus = new Cyteza.Falcon.Sdk.CytezaBus(new Cyteza.Falcon.Configuration.IpTunnelingConnectorParameters(IpAddress.ToString(), ushort.Parse(Port), Cyteza.Falcon.KnxnetIp.IpProtocol.Udp, UseNat));

                try
                {
                    IsTesting = true;
                    Thread.Sleep(200);
                    // Runs on the worker thread, so the UI stays responsive while it waits. Socket
                    // and other exceptions both produce the failure text with the exception
                    // message appended.
                    cytezaBus.Connect();
                    TestSucceeded = true;
                    TestResult = Resources_StandAlone.txtInterfaceConnectionSuccess;
                }
                catch (SocketException ex)
                {
                    TestSucceeded = false;
                    TestResult = Resources_StandAlone.txtInterfaceConnectionFail + " - " + ex.Message;
                }
                catch (Exception ex)
                {
                    TestSucceeded = false;
                    TestResult = Resources_StandAlone.txtInterfaceConnectionFail + " - " + ex.Message;
                }
                finally
                {
                    // Runs whatever the connect outcome, so the test button can become available
                    // again.
                    IsTesting = false;
                    this.InvalidateRequerySuggested();
                }
            });
        }

        /// <summary>
        /// Invoke requery
        /// </summary>
        /// <remarks>
        /// Used to refresh the button status when the IsTesting value is updated 
        /// </remarks>
        private void InvalidateRequerySuggested()
        {
            // CommandManager.InvalidateRequerySuggested is called on the UI thread. When reached
            // from the worker, this method re-posts itself with BeginInvoke and returns without
            // waiting.
            if (!Application.Current.Dispatcher.CheckAccess())
            {
                Application.Current.Dispatcher.BeginInvoke(new Action(InvalidateRequerySuggested));
                return;
            }
            CommandManager.InvalidateRequerySuggested();
        }

        /// <summary>
        /// Ok command
        /// </summary>
        public ICommand OkCommand
        {
            get
            {
                // OK shares IsValid with the test command, so an invalid form can't be confirmed;
                // a successful test is not required.
                return okCommand ??= new DelegateCommand(OkExecute, IsValid);
            }
        }

        /// <summary>
        /// Cancel command
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                return cancelCommand ??= new DelegateCommand(CancelExecute);
            }
        }

        /// <summary>
        /// Ok command executed action
        /// </summary>
        private void OkExecute()
        {
            // IpAddress is already set when Server parsed as a literal, when a test resolved it,
            // or when the edited interface supplied one. Only an untested hostname needs the
            // lookup here.
            if (IpAddress == null)
            {
                try
                {
                    IpAddress = Dns.GetHostAddresses(Server)[0];
                }
                catch (Exception)
                {
                    // On failure it shows an error and returns without closing, so the user can
                    // correct the server and retry.
                    dialogService.ShowDialog(Resources_StandAlone.txtInterfaceDnsResolutionError, true, Resources_StandAlone.errorModalTitle, DialogServiceButtons.Ok, DialogServiceIcon.Error);
                    return;
                }
            }

            // update modal --> close it and update parent viewModel
            ButtonResult = DialogButtonResult.Ok;
            CloseModal.Invoke();
        }

        /// <summary>
        /// Cancel command executed action
        /// </summary>
        private void CancelExecute()
        {
            // close modal
            ButtonResult = DialogButtonResult.Cancel;
            CloseModal.Invoke();
        }

        /// <summary>
        /// Default ctor
        /// </summary>
        public AddInterfaceViewModel()
        {
            // Both services are fetched from the DI helper at construction, so the container must
            // be set up before this view model is created.
            cytezaHelper = DIHelper.GetRequiredService<ICytezaHelper>() as ICytezaHelper;
            dialogService = DIHelper.GetRequiredService<IDialogService>() as IDialogService;

            // New interfaces start with port 3671, an empty test result and Cancel as the result.
            Port = DefaultPort;
            Messages = new Dictionary<string, string>();
            IsTesting = false;
            TestResult = string.Empty;
            ButtonResult = DialogButtonResult.Cancel;
        }

        /// <summary>
        /// Overloaded ctor
        /// </summary>
        public AddInterfaceViewModel(DisplayConnectionInterface connectionInterface) : this()
        {
            // The default constructor has already run, so the services and defaults are in place
            // before these stored values overwrite them.
            Name = connectionInterface.Name;
            // Falls back to Address when the stored interface has no Server, so such entries still
            // show a host.
            Server = connectionInterface.Server ?? connectionInterface.Address;
            IpAddress = connectionInterface.IpAddress;

            IndividualAddress = (string)connectionInterface.IndividualAddress;
            // Port is kept as text, so the form can hold invalid input that the indexer then
            // flags.
            Port = connectionInterface.Port.ToString();
            UseNat = connectionInterface.UseNat;
        }

        /// <summary>
        /// IDataErrorInfo validation of the specified property
        /// </summary>
        public string this[string columnName]
        {
            // Called by WPF for fields bound with ValidatesOnDataErrors. Besides returning the
            // message, it records or clears the field's entry in Messages, which IsValid and
            // Message read.
            get
            {
                string result = string.Empty;

                switch (columnName)
                {
                    // Empty and malformed addresses get the same message; validity itself is
                    // decided by ICytezaHelper.IsValidIndividualAddress.
                    case nameof(IndividualAddress):
                        // incorrect individual address
                        if (string.IsNullOrWhiteSpace(IndividualAddress))
                        {
                            result = Resources_StandAlone.txtInterfaceValidationIndividualAddress;
                            AddErrorMessage(nameof(IndividualAddress), result);
                        }
                        else if (cytezaHelper.IsValidIndividualAddress(IndividualAddress))
                        {
                            RemoveErrorMessage(nameof(IndividualAddress));
                        }
                        else
                        {
                            result = Resources_StandAlone.txtInterfaceValidationIndividualAddress;
                            AddErrorMessage(nameof(IndividualAddress), result);
                        }

                        break;
                    case nameof(Server):
                        var isValid = false;
                        // A null Server is treated as invalid without calling HostnameValidator.
                        if (Server != null)
                        {
                            isValid = HostnameValidator.IsValid(Server);
                        }

                        if (isValid)
                        {
                            // Try to parse server value as a IP address
                            if (IPAddress.TryParse(Server, out IPAddress? ipAddress))
                            {
                                IpAddress = ipAddress;
                            }

                            RemoveErrorMessage(nameof(Server));
                        }
                        else
                        {
                            result = Resources_StandAlone.txtInterfaceValidationIpAddress;
                            AddErrorMessage(nameof(Server), result);

                        }
                        break;

                    case nameof(Port):
                        // Text that parses as an unsigned 16-bit number passes. For example,
                        // "3671" is accepted, while "70000" and "abc" fail the parse and get the
                        // port message.
                        if (!ushort.TryParse(Port, out ushort _result))
                        {
                            result = Resources_StandAlone.txtInterfaceValidationPort;
                            AddErrorMessage(nameof(Port), result);
                        }
                        else
                        {
                            RemoveErrorMessage(nameof(Port));
                        }

                        break;
                    default:
                        break;
                }

                return result;
            }
        }

        /// <inheritdoc/>
        public string Error { get; }

        /// <summary>
        /// Collection of error messages
        /// </summary>
        public Dictionary<string, string> Messages { get; }

        /// <summary>
        /// First message from collection
        /// </summary>
        public string? Message
        {
            // Dictionary enumeration order isn't guaranteed, so which message shows when several
            // fields fail is not fixed.
            get { return Messages.Any() ? Messages.FirstOrDefault().Value : string.Empty; }
        }

        /// <summary>
        /// Is valid IP/Port
        /// </summary>
        /// <returns>True if valid, false if not</returns>
        public bool IsValid()
        {
            // The whitespace checks make Server and Port required even without a Messages entry.
            // IndividualAddress counts only through its entry in Messages.
            return !Messages.Any() &&
                !string.IsNullOrWhiteSpace(Server) &&
                !string.IsNullOrWhiteSpace(Port);
        }

        /// <summary>
        /// Add the error message for the specified field, unless it exists in the error collection already
        /// </summary>
        /// <param name="field">field name</param>
        /// <param name="error">error message</param>
        private void AddErrorMessage(string field, string error)
        {
            // Keeps the first message for a field; a later, different message for the same field
            // doesn't replace it.
            if (!Messages.ContainsKey(field))
            {
                Messages.Add(field, error);
            }

            // Notifies on every call, even when nothing changed, so the bound error label
            // refreshes after each validation pass.
            OnPropertyChanged(nameof(Messages));
            OnPropertyChanged(nameof(Message));
        }

        /// <summary>
        /// Remove error message for the specified field, if it exists in the error collection
        /// </summary>
        /// <param name="field">field name</param>
        private void RemoveErrorMessage(string field)
        {
            // Removing a field with no entry changes nothing except raising the notifications.
            if (Messages.ContainsKey(field))
            {
                Messages.Remove(field);
            }

            OnPropertyChanged(nameof(Messages));
            OnPropertyChanged(nameof(Message));
        }

    }
}
