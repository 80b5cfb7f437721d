using System.Linq;
using System.Net;
using Cyteza.Falcon;
using Cyteza.Falcon.KnxnetIp;
using Cyteza.Falcon.Simulation;
using JaldeMex.Omega.Common.Controls;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Infrastructure;
using JaldeMex.Omega.Services.Standalone.EtsManagement;
using JaldeMex.Omega.Services.Standalone.Helper;
using JaldeMex.Omega.UI.Services.Standalone.NetworkInterfaces;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace OmegaServices.Tests
{
    /// <summary>
    /// The bus interface jobs of the standalone services (115, 119) over the stand-in bus. The
    /// selection, its test and its storage in the project go through ProjectManagerService, whose
    /// window list needs WPF, so they do not load under Mono and are not exercised here.
    /// </summary>
    public class InterfaceJobsTests
    {
        public InterfaceJobsTests()
        {
            // The host registers the application's dialog service; none is shown here.
            DIHelper.AddSingleton<IDialogService>(new SilentDialogService());
        }

        [Fact]
        public void Discovery_ListsTheUsbAndTheTunnelingIpInterfaces()
        {
            var helper = new FalconHelper();
            var noTunneling = new SimulatedIpInterface { FriendlyName = "Router only", Port = 3672, IndividualAddress = new IndividualAddress(1, 1, 0) };
            noTunneling.ServiceFamilies.Remove(ServiceFamily.Tunneling);
            SimulatedBus.IpInterfaces.Add(noTunneling);
            try
            {
                var ip = helper.GetEthernetDevices().Single();
                Assert.Equal(DisplayConnectionInterfaceType.Ethernet, ip.Type);
                Assert.Equal(IPAddress.Loopback, ip.IpAddress);
                Assert.Equal(3671, ip.Port);
                Assert.Equal("1.1.250", (string)ip.IndividualAddress);

                var usb = helper.EnumerateUsbDevices().Single();
                Assert.Equal(DisplayConnectionInterfaceType.USB, usb.Type);
                Assert.Equal("usb-sim-1", usb.DevicePath);
            }
            finally
            {
                SimulatedBus.IpInterfaces.Remove(noTunneling);
            }
        }

        [Fact]
        public void UsbInterface_IsConnectedAndGivenTheEtsAddress_OnlyWhilePlugged()
        {
            var helper = new FalconHelper();
            var simulated = SimulatedBus.UsbInterfaces.Single();
            var address = simulated.IndividualAddress;
            try
            {
                simulated.IndividualAddress = new IndividualAddress(1, 1, 7);
                var usb = helper.EnumerateUsbDevices().Single();
                Assert.Equal("1.1.7", usb.Address);
                Assert.True(usb.SetIndividualAddress());
                Assert.Equal("1.1.255", (string)simulated.IndividualAddress);
                Assert.Equal("1.1.255", EtsManager.CurrentPreferredAddressToOpen);

                // An IP interface is never written; an unplugged USB interface fails.
                Assert.False(helper.GetEthernetDevices().Single().SetIndividualAddress());
                SimulatedBus.UsbInterfaces.Clear();
                Assert.False(helper.SetIndividualAddress(usb));
            }
            finally
            {
                SimulatedBus.UsbInterfaces.Clear();
                SimulatedBus.UsbInterfaces.Add(simulated);
                simulated.IndividualAddress = address;
            }
        }

        [Fact]
        public void AddInterfaceForm_IsConfirmableOnlyWithAValidHostPortAndAddress()
        {
            DIHelper.AddSingleton<ICytezaHelper>(new CytezaHelper());
            var form = new AddInterfaceViewModel { Server = "bad host", IndividualAddress = "1.1.256" };
            Assert.NotEmpty(form[nameof(form.Server)]);
            Assert.NotEmpty(form[nameof(form.IndividualAddress)]);
            Assert.False(form.OkCommand.CanExecute(null));

            form.Server = "127.0.0.1";
            form.IndividualAddress = "1.1.240";
            Assert.Empty(form[nameof(form.Server)] + form[nameof(form.IndividualAddress)] + form[nameof(form.Port)]);
            Assert.Equal(IPAddress.Loopback, form.IpAddress);
            Assert.True(form.OkCommand.CanExecute(null));

            form.Port = "70000";
            Assert.NotEmpty(form[nameof(form.Port)]);
            Assert.False(form.OkCommand.CanExecute(null));
        }

        [Fact]
        public void EditedInterface_ConfirmedWithAnotherHost_TakesThatHostsAddress()
        {
            DIHelper.AddSingleton<ICytezaHelper>(new CytezaHelper());
            var stored = new DisplayConnectionInterface(new FalconHelper())
            {
                Name = "Office", Server = "10.1.2.3", IpAddress = IPAddress.Parse("10.1.2.3"), Port = 3671,
                IndividualAddress = new IndividualAddress(1, 1, 240), IsUserInterface = true
            };
            var form = new AddInterfaceViewModel(stored) { CloseModal = () => { } };

            form.Server = "localhost";
            form.OkCommand.Execute(null);

            Assert.Equal(DialogButtonResult.Ok, form.ButtonResult);
            Assert.True(IPAddress.IsLoopback(form.IpAddress));
        }

        private class SilentDialogService : IDialogService
        {
            public UserInputResult ShowDialog(object message, bool isModal = true, string title = "", DialogServiceButtons buttons = DialogServiceButtons.OK,
                DialogServiceIcon icon = DialogServiceIcon.None, string smallMessage = "", string detailsText = "", string tips = null, bool showButtons = true,
                object dataContext = null, string checkBoxText = null, bool enableCheckBox = false, bool closePreviousDialogWindow = false, string dialogTitle = null,
                DialogServiceButtons? button = null, DialogServiceButtons? dialogButtons = null, DialogServiceIcon? messageIcon = null, DialogServiceIcon? dialogIcon = null) => UserInputResult.OK;

            public UserInputResult ShowDialog(object content, object viewModel, bool isModal, string title, string smallMessage = "", string message = "") => UserInputResult.OK;

            public UserInputResult ShowDialog(string windowTitle, string message, bool isModal, string header) => UserInputResult.OK;
        }
    }
}
