/*
 * Backs a small dialog that edits a Modbus device's bus address as text. The view builds its own
 * view model from the device. On each keystroke, WPF's data-error validation calls the view
 * model's indexer, which sets ErrorMessage for the red text and IsValid, which gates the Ok
 * command. Ok sets HasResult and closes through CloseDialog, which the dialog host must assign
 * before either button is used. The caller then reads HasResult and Address to apply the change.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using JaldeMex.Omega.Common.Toolkit;

namespace JaldeMex.Omega.UI.Panels.ModbusTopology
{
    /// <summary>
    /// Interaction logic for DeviceAddressEditView.xaml
    /// </summary>
    public partial class DeviceAddressEditView : UserControl
    {
        public DeviceAddressEditView(ModbusDeviceViewModel device)
        {
            this.InitializeComponent();
            // The view model is created here rather than bound in XAML, so callers reach it
            // through DataContext, as UpdateAddress does.
            this.DataContext = new DeviceAddressEditViewModel(device);
        }
    }

    public class DeviceAddressEditViewModel : NotifyPropertyChangedBase, IDataErrorInfo, ICloseDialogInvoker
    {
        private readonly ModbusDeviceViewModel device;
        private string address;
        private string errorMessage;
        /// <summary>
        /// Starts false, so Ok stays disabled until the indexer has validated Address at least
        /// once.
        /// </summary>
        private bool isValid;

        public DeviceAddressEditViewModel(ModbusDeviceViewModel device)
        {
            this.device = device;
            // Seeds the text box with the current address; this setter only raises
            // PropertyChanged, and validation happens when the binding reads the value.
            this.Address = this.device.Address;

            this.Ok = new DelegateCommand(
                () =>
                {
                    // Set before closing so the caller, reading HasResult after ShowDialog
                    // returns, can tell Ok from Cancel; Cancel leaves it false.
                    this.HasResult = true;
                    if (this.CloseDialog == null)
                    {
                        throw new NullReferenceException("CloseDialog action is null");
                    }
                    this.CloseDialog();
                },
                () => this.IsValid
                );

            this.Cancel = new DelegateCommand(
                () =>
                {
                    this.CloseDialog();
                }
                );
        }

        #region BINDING
        public string Address
        {
            get => this.address;
            set => this.RaiseAndSetIfChanged(ref this.address, value);
        }

        public string ErrorMessage
        {
            get => this.errorMessage;
            set => this.RaiseAndSetIfChanged(ref this.errorMessage, value);
        }

        public bool IsValid
        {
            get => this.isValid;
            set => this.RaiseAndSetIfChanged(ref this.isValid, value);
        }

        public bool HasResult { get; private set; }


        public ICommand Ok { get; }
        public ICommand Cancel { get; }
        #endregion

        #region INVOKE CLOSE DIALOG
        public Action CloseDialog { get; set; }
        #endregion
        #region IDATERROR
        public string Error => null;

        /// <summary>
        /// Called by WPF with the bound property name; besides returning the message, it updates
        /// ErrorMessage and IsValid as side effects. Checks run in order: empty, numeric, range 1
        /// to 247, then free on the bus. So "" gives the empty message, "abc" the not-a-number one
        /// and "248" the range one, while "12" passes only if CheckAddressFree returns Ok.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                if (columnName == nameof(this.Address))
                {
                    if (string.IsNullOrWhiteSpace(this.Address))
                    {
                        this.IsValid = false;
                        this.ErrorMessage = Resources.Resources_Panel.txtErrorNotEmpty;
                        return this.ErrorMessage;
                    }
                    else
                    {
                        int adrSet;
                        // int.TryParse also accepts surrounding spaces and a sign, so " 12" parses
                        // to 12 and "-3" reaches the range check.
                        if (int.TryParse(this.Address, out adrSet))
                        {
                            if (adrSet < 1 || adrSet > 247)
                            {
                                this.ErrorMessage = Resources.Resources_Panel.txtErrorPhysicalAddressRange;
                                this.IsValid = false;
                                return this.ErrorMessage;
                            }
                            else if (Welsaria.Omega.Core.Design.ModbusDeviceDesigner.CheckAddressFree(this.device.BusDevice, adrSet) != Welsaria.Omega.Core.Design.DesignCheckResult.Ok)
                            {
                                // address already taken
                                this.ErrorMessage = Resources.Resources_Panel.txtErrorPhysicalAddress;
                                this.IsValid = false;
                                return this.ErrorMessage;
                            }
                        }
                        else
                        {
                            this.ErrorMessage = Resources.Resources_Panel.txtErrorPhysicalAddressNotNumber;
                            this.IsValid = false;
                            return this.ErrorMessage;
                        }
                    }
                }

                // Reached for any other column name and for an accepted address; clears the
                // message and enables Ok.
                this.ErrorMessage = string.Empty;
                this.IsValid = true;
                return null;
            }
        }
        #endregion
    }
}
