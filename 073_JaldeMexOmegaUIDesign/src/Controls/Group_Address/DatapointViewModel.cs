/*
 * One datapoint row of a channel. It shows the datapoint's description and three kinds of address:
 * the one computed for the selected link, those from other links, and the one the user forced. It
 * validates the forced address through IDataErrorInfo, and validation has side effects. A valid
 * entry creates a forced group address through LinkDesigner, adds it to the parent's
 * ForcedGroupAddresses and replaces the previous one, while an empty or invalid entry deletes the
 * previous one. Errors are kept in Messages, whose notifications drive the channel's
 * ValidatedInfo.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Common.Toolkit.Extension;
using JaldeMex.Omega.UI.Design.Resources;
using Welsaria.Omega.Core.Design;
using Welsaria.Omega.Core.Library.Catalog;
using Welsaria.Omega.Core.Library.ChannelTypes;
using Welsaria.Omega.Core.Model;

namespace JaldeMex.Omega.UI.Design.Controls.Group_Address
{
    public class DatapointViewModel : NotifyPropertyChangedBase, IDataErrorInfo
    {
        /// <summary>
        /// Maps a property name to its error text. It only ever holds a ForcedAddress entry and is
        /// empty when the row is valid.
        /// </summary>
        private readonly Dictionary<string, string> messages = new Dictionary<string, string>();
        private readonly Welsaria.Omega.Core.Library.ChannelTypes.Datapoint datapoint;
        private readonly ChannelItemViewModel parentViewModel;
        private string datapointText;
        private string datapointTooltip;
        private string computedAddress;
        private string linkedAddresses;
        private string forcedAddress;
        /// <summary>
        /// The forced address as last written to the model, or empty when none is stored.
        /// Validation compares it with ForcedAddress to decide whether an old forced address must
        /// be deleted.
        /// </summary>
        private string lastForcedAddress;

        public string DatapointText
        {
            get => datapointText;
            set
            {
                this.datapointText = value;
                OnPropertyChanged(nameof(DatapointText));
            }
        }
        public string DatapointTooltip
        {
            get => datapointTooltip;
            set
            {
                this.datapointTooltip = value;
                OnPropertyChanged(nameof(DatapointTooltip));
            }
        }
        public string ComputedAddress
        {
            get => computedAddress;
            set
            {
                this.computedAddress = value;
                OnPropertyChanged(nameof(ComputedAddress));
            }
        }
        public string LinkedAddress
        {
            get => linkedAddresses;
            set
            {
                this.linkedAddresses = value;
                OnPropertyChanged(nameof(LinkedAddress));
            }
        }
        public string ForcedAddress
        {
            get => forcedAddress;
            set
            {
                this.forcedAddress = value;
                OnPropertyChanged(nameof(ForcedAddress));
            }
        }

        /// <summary>
        /// Both shortcuts read through the channel and its parent view model each time they are
        /// used.
        /// </summary>
        private Link SelectedLink => parentViewModel.ParentViewModel.SelectedLink;
        private List<GroupAddress> ForcedGroupAddresses => parentViewModel.ParentViewModel.ForcedGroupAddresses;


        public DatapointViewModel(Welsaria.Omega.Core.Library.ChannelTypes.Datapoint dp, ChannelItemViewModel parent, string inDirection)
        {
            this.parentViewModel = parent;
            this.datapoint = dp;
            DatapointText = FormatDatapoint(false, inDirection);
            DatapointTooltip = FormatDatapoint(true, inDirection);

            var listGa = this.parentViewModel.FunctionGroupAddresses;
            var forcedGas = this.parentViewModel.ParentViewModel.ForcedGroupAddresses;
            var link = this.parentViewModel.ParentViewModel.SelectedLink;
            var function = this.parentViewModel.Function;

            // The computed address is the first of this function's addresses for this datapoint on
            // the selected link.
            var computedGa = listGa.FirstOrDefault(ga => (ga.DatapointId == datapoint.Id && ga.LinkId == link.Id));
            // The forced address is matched by function id and datapoint id only, not by link.
            var forcedGa = forcedGas.FirstOrDefault(ga => (ga.FunctionId == function.Id && ga.DatapointId == datapoint.Id));

            // Linked addresses are this datapoint's addresses on other links, without the computed
            // address and without duplicates. For example, 1/1/1 on two other links with a
            // computed 1/1/2 gives "1/1/1".
            var linkedGa = listGa.Where(ga => ga.DatapointId == datapoint.Id && ga.LinkId != link.Id && ga.Address != computedGa?.Address)
                .DistinctBy(ga => ga.Address)
                .Select(ga => Strings.GaToString(ga.Address));

            ComputedAddress = (computedGa == null) ? string.Empty : Strings.GaToString(computedGa.Address);
            LinkedAddress = string.Join(", ", linkedGa);
            ForcedAddress = (forcedGa == null) ? string.Empty : Strings.GaToString(forcedGa.Address);
            // Starting from what the model holds lets a later clearing or change of the field
            // delete that stored address.
            this.lastForcedAddress = this.ForcedAddress;
        }

        /// <summary>
        /// Builds "direction - label (abbrev) - size bit (DPT)". When full is set, the connection
        /// code's localized label follows its abbreviation; the constructor uses this form for the
        /// tooltip.
        /// </summary>
        private string FormatDatapoint(bool full, string inDirection)
        {
            string output;
            ConnectionCode cc = datapoint.MainCC;
            // Outputs always show "Out", and inputs show the channel-wide inDirection text.
            string direction = datapoint.IsOutput ? "Out" : inDirection;
            output = $"{direction} - {LocalizationManager.Label(datapoint)} ({cc.Abbrev}) - {cc.Size} bit ({cc.DPT})";

            if (full)
            {
                output = $"{direction} - {LocalizationManager.Label(datapoint)} ({cc.Abbrev} - {LocalizationManager.Label(cc)}) - {cc.Size} bit ({cc.DPT})";
            }

            return output;
        }

        /// <summary>
        /// Иммплементация IDataErrorInfo. Вызывается всякий раз при изменении свойства ForcedAddress привязанном к полю ввода
        /// Если метод возвращает пустую строку значит ошибок нет, иначе выводим ошибку
        /// </summary>
        /// <param name="columnName">Имя свойства</param>
        public string this[string columnName]
        {
            get
            {
                string error = string.Empty;
                // Only ForcedAddress is validated. Any other column returns an empty string and
                // leaves Messages untouched.
                if (columnName == nameof(DatapointViewModel.ForcedAddress))
                {
                    error = ValidateForcedAddress();
                    // The error is also stored in Messages so that the channel can recompute
                    // ValidatedInfo.
                    ProcessError(columnName, error);
                }

                return error;
            }
        }

        // выполнение валидации ошибок
        private void ProcessError(string columnName, string error)
        {
            // Messages is raised whenever an entry is added, replaced or removed. An empty error
            // with no stored entry returns early without a notification.
            if (string.IsNullOrEmpty(error))
            {
                if (!Messages.ContainsKey(columnName)) return;
                messages.Remove(columnName);
            }
            else
            {
                if (Messages.ContainsKey(columnName))
                {
                    messages[columnName] = error;
                }
                else
                {
                    messages.Add(columnName, error);
                }
            }
            OnPropertyChanged(nameof(Messages));
        }

        // проверка вводимых пользователем адресов
        private string ValidateForcedAddress()
        {
            // The checks run in order: empty field, format, reuse of the address, then replacement
            // of the previous forced address and creation of the new one. Both failure paths also
            // delete the previous forced address, so an invalid entry leaves no forced address
            // stored for this datapoint.
            var function = this.parentViewModel.Function;
            var busDevice = this.parentViewModel.Function.Device as BusDevice;
            // Only bus devices get a forced address; every other device passes validation.
            if (busDevice == null)
            {
                return string.Empty;
            }

            if (IsForcedAddressEmpty(busDevice, function))
            {
                return string.Empty;
            }

            if (!TryParseGroupAddress(out var groupAddress))
            {
                ClearLastForcedAddress(busDevice, function);
                return Resources_Design.txtGaValidationFormat;
            }

            // Searches the forced addresses of all channels, not only this one.
            var existingAddr = ForcedGroupAddresses.FirstOrDefault(ga => ga.Address == groupAddress);
            if (IsForcedAddressAlreadyUsed(existingAddr, busDevice, function))
            {
                ClearLastForcedAddress(busDevice, function);
                return Resources_Design.txtGaValidationAlreadyUsed;
            }

            // The previous address is deleted only when one is stored and the entered text differs
            // from it.
            if (this.lastForcedAddress == this.ForcedAddress)
            {
                return string.Empty;
            }

            if (this.lastForcedAddress != string.Empty && this.lastForcedAddress != this.ForcedAddress)
            {
                DeleteForcedAddress(busDevice, function);
            }

            // The function passed is the device's function found by channel id.
            var ga = LinkDesigner.CreateForcedGroupAddress(this.SelectedLink, busDevice.GetFunction(function.Channel.Id), this.datapoint.Id, groupAddress);
            this.ForcedGroupAddresses.Add(ga);
            this.lastForcedAddress = this.ForcedAddress;

            return string.Empty;
        }

        /// <summary>
        /// Returns true for blank or whitespace-only text. In that case it also deletes the stored
        /// forced address from the link and clears lastForcedAddress.
        /// </summary>
        private bool IsForcedAddressEmpty(BusDevice busDevice, IFunction function)
        {
            if (!string.IsNullOrWhiteSpace(this.ForcedAddress))
            {
                return false;
            }

            if (this.lastForcedAddress != string.Empty)
            {
                DeleteForcedAddress(busDevice, function);
                this.lastForcedAddress = string.Empty;
            }

            return true;
        }

        private bool TryParseGroupAddress(out int groupAddress)
        {
            // groupAddress is 0 on every false return.
            groupAddress = 0;
            // The text needs exactly three parts separated by '/', such as "1/2/3", so "1/2" is
            // rejected before StringToGa runs. Text that StringToGa cannot convert is rejected
            // through the FormatException catch.
            if (this.ForcedAddress.Trim().Split('/').Length != 3)
            {
                return false;
            }

            try
            {
                groupAddress = Welsaria.Omega.Core.Design.Strings.StringToGa(this.ForcedAddress);
            }
            catch (System.FormatException) // строка не корректна
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// An address already forced elsewhere may be reused when the other datapoint's connection
        /// code has the same size in bits, or when that datapoint cannot be found. For example, a
        /// 1-bit datapoint may share an address with another 1-bit one but not with an 8-bit one.
        /// </summary>
        private bool IsForcedAddressAlreadyUsed(GroupAddress existingAddr, BusDevice busDevice, IFunction function)
        {
            if (existingAddr == null)
            {
                return false;
            }

            var existingAddrDp = existingAddr.Function.GetDatapoints().FirstOrDefault(dp => dp.Id == existingAddr.DatapointId);
            if (existingAddrDp == null || existingAddrDp.MainCC.Size == this.datapoint.MainCC.Size)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Removes the stored forced address from the link and the first matching entry from
        /// ForcedGroupAddresses. lastForcedAddress must hold an address that StringToGa can parse.
        /// </summary>
        private void DeleteForcedAddress(BusDevice busDevice, IFunction function)
        {
            var lastForcedGa = Welsaria.Omega.Core.Design.Strings.StringToGa(this.lastForcedAddress);
            LinkDesigner.DeleteForcedGroupAddress(this.SelectedLink, busDevice.GetFunction(function.Channel.Id), this.datapoint.Id, lastForcedGa);
            this.ForcedGroupAddresses.Remove(this.ForcedGroupAddresses.FirstOrDefault(ga => ga.Address == lastForcedGa && ga.FunctionId == function.Id && ga.DatapointId == this.datapoint.Id));
        }

        /// <summary>
        /// Does nothing when no address is stored; otherwise deletes it and records that none is
        /// stored.
        /// </summary>
        private void ClearLastForcedAddress(BusDevice busDevice, IFunction function)
        {
            if (this.lastForcedAddress == string.Empty)
            {
                return;
            }

            DeleteForcedAddress(busDevice, function);
            this.lastForcedAddress = string.Empty;
        }

        public string Error { get; }
        /// <summary>
        /// Returns the live dictionary, and the channel checks its entry count to compute
        /// ValidatedInfo.
        /// </summary>
        public Dictionary<string, string> Messages => this.messages;
    }
}
