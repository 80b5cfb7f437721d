/*
 * Edits the individual bus address of a CYTEZA device inside its current line. The constructor reads
 * the line's area and line parts and the device's current address. WPF validation queries the
 * string indexer for "Address", and that query also sets ErrorMessage and IsValid. OK and Cancel
 * record ButtonResult and then call CloseDialog, which the hosting dialog must assign before
 * either command runs.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using JaldeMex.Omega.Common.Controls;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Services.CytezaTopology.Models;
using JaldeMex.Omega.UI.Panels.Resources;
using Welsaria.Omega.Core.Design;
using Welsaria.Omega.Core.Model;

namespace JaldeMex.Omega.UI.Panels.CytezaTopology
{
    public class DevicePhysicalAddressViewModel : NotifyPropertyChangedBase, IDataErrorInfo, ICloseDialogInvoker
    {
        private CytezaDevice device;

        private string address;

        private string errorMessage;

        /// <summary>
        /// Holds the outcome of the last indexer query, so the view can bind to it, for example to
        /// enable OK.
        /// </summary>
        private bool isValid;

        private ICommand ok;

        private ICommand cancel;

        public string Area { get; set; }

        public string Line { get; set; }

        public CytezaDevice Device
        {
            get
            {
                return device;
            }

            set
            {
                if (device != value)
                {
                    device = value;
                    OnPropertyChanged("Device");
                }
            }
        }

        public string Address
        {
            get
            {
                return address;
            }

            set
            {
                if (address != value)
                {
                    address = value;
                    OnPropertyChanged("Address");
                }
            }
        }

        public string ErrorMessage
        {
            get
            {
                return errorMessage;
            }

            set
            {
                if (errorMessage != value)
                {
                    errorMessage = value;
                    OnPropertyChanged("ErrorMessage");
                }
            }
        }

        public bool IsValid
        {
            get
            {
                return isValid;
            }

            set
            {
                if (isValid != value)
                {
                    isValid = value;
                    OnPropertyChanged("IsValid");
                }
            }
        }

        /// <summary>
        /// The object-level error is always null, so all validation reports come per property
        /// through the indexer.
        /// </summary>
        public string Error => null;

        /// <summary>
        /// The command is created on first access and the same instance is reused after that.
        /// </summary>
        public ICommand Ok => ok ?? (ok = new DelegateCommand(OkExecute));

        public ICommand Cancel => cancel ?? (cancel = new DelegateCommand(CancelExecute));

        public Action CloseDialog { get; set; }

        public string this[string columnName]
        {
            get
            {
                // Any other column name falls through to the success path below, which clears
                // ErrorMessage and sets IsValid to true.
                if (columnName == "Address")
                {
                    SModeDevice physicalDevice = device.BusDevice.PhysicalDevice as SModeDevice;
                    // Blank or whitespace-only input is rejected before any numeric parsing is
                    // tried.
                    if (Address.Trim() == string.Empty)
                    {
                        IsValid = false;
                        ErrorMessage = Resources_Panel.txtErrorNotEmpty;
                        return ErrorMessage;
                    }
                    try
                    {
                        // Input such as "abc" throws FormatException, and a value beyond the Int32
                        // range throws OverflowException; both end in the catch below.
                        int newAddress = Convert.ToInt32(Address);
                        // Occupancy is checked before the 0–255 range, so an out-of-range number
                        // is first checked against the line for conflicts.
                        if (SModeDeviceDesigner.CheckAddressFree(device.BusDevice, physicalDevice.Line, newAddress) != 0)
                        {
                            ErrorMessage = Resources_Panel.txtErrorPhysicalAddress;
                            IsValid = false;
                            return ErrorMessage;
                        }
                        if (newAddress < 0 || newAddress > 255)
                        {
                            ErrorMessage = Resources_Panel.txtErrorPhysicalAddressRange;
                            IsValid = false;
                            return ErrorMessage;
                        }
                    }
                    catch (Exception)
                    {
                        // Any exception thrown inside the try block ends here and reports the
                        // not-a-number message.
                        ErrorMessage = Resources_Panel.txtErrorPhysicalAddressNotNumber;
                        IsValid = false;
                        return ErrorMessage;
                    }
                }
                ErrorMessage = string.Empty;
                IsValid = true;
                return null;
            }
        }

        /// <summary>
        /// Defaults to Cancel, so a dialog closed without either command reads as cancelled.
        /// </summary>
        public DialogButtonResult ButtonResult { get; set; } = DialogButtonResult.Cancel;

        public DevicePhysicalAddressViewModel(CytezaDevice device)
        {
            this.device = device;
            GetPhysicalAddress();
        }

        private void GetPhysicalAddress()
        {
            string text = LineDesigner.AddressToString(((SModeDevice)device.BusDevice.PhysicalDevice).Line.Address);
            // For a line address text such as "1.2", Area becomes "1" and Line becomes "2". A text
            // with no dot makes index [1] throw IndexOutOfRangeException.
            Area = text.Split('.')[0];
            Line = text.Split('.')[1];
            Address = ((SModeDevice)device.BusDevice.PhysicalDevice).Ia.ToString();
        }

        private void OkExecute()
        {
            // The result is set before CloseDialog runs, so the host can read it as soon as the
            // dialog has closed.
            ButtonResult = DialogButtonResult.OK;

            if (CloseDialog == null)
            {
                throw new NullReferenceException("CloseDialog action is null");
            }

            CloseDialog();
        }

        private void CancelExecute()
        {
            ButtonResult = DialogButtonResult.Cancel;

            if (CloseDialog == null)
            {
                throw new NullReferenceException("CloseDialog action is null");
            }

            CloseDialog();
        }
    }
}
