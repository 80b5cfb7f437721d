/*
 * Wraps a bus device for the Modbus topology view, exposing its name, domain, product image and an
 * address string cached from the physical device. UpdateAddress opens the address dialog. Only
 * when the user confirms does it write the new number to the model and then refresh the cached
 * string.
 */
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Configuration;
using JaldeMex.Omega.Services;

namespace JaldeMex.Omega.UI.Panels.ModbusTopology
{
    public class ModbusDeviceViewModel : NotifyPropertyChangedBase
    {
        private readonly IProductImageHelper productImageHelper;
        private readonly IDialogService dialogService;
        private string address;

        public ModbusDeviceViewModel(Welsaria.Omega.Core.Model.BusDevice busDevice)
        {
            this.productImageHelper = DIHelper.GetRequiredService<IProductImageHelper>() as IProductImageHelper;
            this.dialogService = DIHelper.GetRequiredService<IDialogService>() as IDialogService;

            this.BusDevice = busDevice;
            // PhysicalDevice must be a ModbusDevice; any other type throws InvalidCastException
            // here.
            this.address = ((Welsaria.Omega.Core.Model.ModbusDevice)this.BusDevice.PhysicalDevice).Address.ToString();

            // Prefers the product's template reference; First throws if References is empty.
            var productImage = busDevice.Product.References.FirstOrDefault(r => r.IsTemplate) ?? busDevice.Product.References.First();
            this.Image = this.productImageHelper.LoadImage(productImage.Image);

            this.UpdateAddressCommand = new DelegateCommand(this.UpdateAddress);
        }

        #region BINDING
        public Welsaria.Omega.Core.Model.BusDevice BusDevice { get; }

        public string Name => this.BusDevice.Name;
        public string Address
        {
            get => this.address;
            set => this.RaiseAndSetIfChanged(ref this.address, value);
        }
        public string Domain => this.BusDevice.Domain.Name;
        public ImageSource Image { get; }

        public ICommand UpdateAddressCommand { get; }
        #endregion

        public void UpdateAddress()
        {
            var view = new DeviceAddressEditView(this);
            var vm = (DeviceAddressEditViewModel)view.DataContext;
            this.dialogService.ShowDialog(view, vm, true, Resources.Resources_Panel.txtModifyAddress, "");
            if (vm.HasResult)
            {
                // int.Parse relies on the dialog having accepted Address as an integer from 1 to
                // 247 before Ok could run; the model is updated before the displayed string.
                Welsaria.Omega.Core.Design.ModbusDeviceDesigner.UpdateAddress(this.BusDevice, int.Parse(vm.Address));
                this.Address = vm.Address;
            }
        }
    }
}
