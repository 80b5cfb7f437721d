using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Autofac;
using Extension.NGFC.Extensions.Ngfc;
using lanleLor.Base;
using lanleLor.Base.Events;
using lanleLor.Communication;
using lanleLor.GUI;
using lanleLor.SBus.Model;
using lanleLor.SBus.ViewModels;
using Microsoft.Practices.Prism.Events;
using Pellabex.Communication;
using Xunit;

namespace DeviceToolExtensions.Tests
{
    /// <summary>The main view model as the container joins it: the read/write switch and the dialogs shown over the screen.</summary>
    [Collection("Bus")]
    public class ShellTests
    {
        [Fact]
        public void The_read_write_switch_reaches_the_extensions_and_read_only_ends_the_actuators_write_session()
        {
            var actuator = NgfcExtensionTests.PutActuatorOnTheBus();
            lanleLor.CommunicationModel.TimeDrivenCommandQueue.Instance.ExecutionsPerSecond = 50;
            using (var container = Bootstrapper.BuildContainer(TestSettings.Create(), new[] { typeof(Ngfc223022Extension).Assembly }, new Autofac.Module[] { new NoMessageBoxes() }))
            {
                var main = container.Resolve<MainViewModel>();
                var extensionsManager = DeviceToolStartTests.LoadExtensions(container);
                var connection = container.Resolve<ConnectionController>();
                connection.SelectedConnectionInterface = new ConnectionInterface { Name = "USB0", Index = 0, Type = ConnectionType.Usb };
                Assert.True(connection.OpenConnection(NgfcExtensionTests.Address).IsConnected);
                connection.InitializeExtension(extensionsManager.SetMatchingExtension(connection.DeviceType));
                Assert.Equal(SessionState.ReadWriteAccessAndSessionIsRunning, actuator.SessionState);

                var readOnly = new List<bool>();
                container.Resolve<IEventAggregator>().GetEvent<SwitchToReadWriteEvent>().Subscribe(readOnly.Add);
                Assert.False(main.WriteModeEnabled);
                main.WriteModeEnabled = true;
                Assert.Equal(ConnectionMode.ReadWrite, connection.ConnectionMode);
                main.WriteModeEnabled = false;
                Assert.Equal(new[] { false, true }, readOnly);
                Assert.True(SpinWait.SpinUntil(() => actuator.SessionState == SessionState.NoAccessAndSessionIsStopped, TimeSpan.FromSeconds(10)));

                connection.CloseConnection();
            }
        }

        [Fact]
        public void A_dialog_a_screen_publishes_is_shown_over_the_shell_until_it_closes()
        {
            using (var container = Bootstrapper.BuildContainer(TestSettings.Create(), new System.Reflection.Assembly[0], new Autofac.Module[] { new NoMessageBoxes() }))
            {
                var main = container.Resolve<MainViewModel>();
                main.ShowSBusCommand.Execute(null);
                var sBus = Assert.IsType<SBusViewModel>(main.Presenter.ActivePanelViewModel);
                sBus.Manager.AddComponent(new SBusComponent { Name = "Zone module MG-E", CableLength = 100 });

                // adding a child opens the new-component dialog; confirming adds the chosen component and closes it
                sBus.Strands.SelectedStrand.ComponentsRows.Single().AddChildToSelf();
                var dialog = Assert.IsType<SBusNewComponentViewModel>(main.BusyIndicatorViewModel);
                dialog.SelectedSystemComponent = dialog.SystemComponents.Last();
                dialog.CableLength = 10;
                dialog.Confirm();
                Assert.Null(main.BusyIndicatorViewModel);
                var child = sBus.Strands.SelectedStrand.ComponentsRows.Last();
                Assert.Equal(dialog.SystemComponents.Last().Caption, child.Name);
                Assert.Equal(1.1, child.NumberOfRow);
            }
        }
    }
}
