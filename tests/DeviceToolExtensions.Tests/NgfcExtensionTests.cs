using System;
using System.Linq;
using System.Threading;
using Autofac;
using Cyteza.Bus.Common.Configuration;
using Cyteza.Falcon.ManufacturerSdk;
using Extension.NGFC.Communication.Model.Handle;
using Extension.NGFC.Communication.Services.Interfaces;
using Extension.NGFC.Devices.Ngfc;
using Extension.NGFC.Extensions.Ngfc;
using Extension.NGFC.Model;
using Extension.NGFC.Model.Shutter;
using Extension.NGFC.Simulation;
using lanleLor.Base;
using lanleLor.Base.Interfaces;
using lanleLor.Communication;
using lanleLor.GUI;
using Pellabex.Communication;
using Xunit;

namespace DeviceToolExtensions.Tests
{
    /// <summary>
    /// 038: a 2-output NGFC actuator (JRA/S2.230.2.2, device type 0xB100) on the bus stand-in, answered by
    /// SimulatedNgfcActuator from the extension's own device description; output A a switch, output B a blind.
    /// </summary>
    [Collection("Bus")]
    public class NgfcExtensionTests
    {
        internal const string Address = "1.1.30";

        internal static SimulatedNgfcActuator PutActuatorOnTheBus(OutputConfiguration outputA = OutputConfiguration.Switch)
        {
            SimulatedBus.Clear();
            SimulatedBus.UsbInterfaces.Add(new UsbConnectorParameters { Name = "USB0", DeviceIndex = 0 });
            var device = SimulatedBus.AddDevice(Address, 0x07B0);
            device.Properties["0/13/1"] = new byte[] { 0x00, 0x02, 0xB1, 0x00, 0x10 };
            var actuator = new SimulatedNgfcActuator(Ngfc223022.NgfcDeviceType, outputA, OutputConfiguration.Blind);
            device.FunctionPropertyHandler = actuator.Answer;
            return actuator;
        }

        [Fact]
        public void The_extension_reads_the_actuators_parameters_and_writes_its_inputs()
        {
            var actuator = PutActuatorOnTheBus();
            var switchChannel = actuator.OutputChannel(0);
            var blindChannel = actuator.OutputChannel(1);
            Assert.Equal(19, switchChannel);
            actuator.SetParameter(switchChannel, nameof(NgfcSwitchParameterHandle.PID_JASSWITCH_INVERT_OUTPUT), 1);
            actuator.SetParameter(switchChannel, nameof(NgfcSwitchParameterHandle.PID_JASSWITCH_LOGIC_CHANNEL), 3);
            actuator.SetParameter(switchChannel, nameof(NgfcSwitchParameterHandle.PID_JASSWITCH_SELECTED_ALARM_2), (uint)AssignedSafetyType.OutputSafety1);
            actuator.SetParameter(blindChannel, "PID_JASBLIND_USE_SCENE_3", 1);
            actuator.SetParameter(blindChannel, "PID_JASBLIND_SCENE_DELAY_3", 300);
            actuator.SetParameter(1, nameof(NgfcDeviceParameterHandle.PID_JASDEVICE_OBJ_CND_SECTOR_CONTROL), 1);

            lanleLor.CommunicationModel.TimeDrivenCommandQueue.Instance.ExecutionsPerSecond = 50;
            using (var container = Bootstrapper.BuildContainer(TestSettings.Create(), new[] { typeof(Ngfc223022Extension).Assembly }, new Autofac.Module[] { new NoMessageBoxes() }))
            {
                var extensionsManager = DeviceToolStartTests.LoadExtensions(container);

                var connection = container.Resolve<ConnectionController>();
                connection.SelectedConnectionInterface = new ConnectionInterface { Name = "USB0", Index = 0, Type = ConnectionType.Usb };
                var opened = connection.OpenConnection(Address);
                Assert.True(opened.IsConnected, opened.ErrorMessage);
                Assert.Equal(Ngfc223022.NgfcDeviceType, connection.DeviceType);

                var extension = extensionsManager.SetMatchingExtension(connection.DeviceType);
                Assert.IsType<Ngfc223022Extension>(extension);
                // reads the description, asks the actuator for each channel's function, then reads the parameters
                Assert.NotEqual(ExtensionInitializationResult.Failed, connection.InitializeExtension(extension));

                var device = ((Ngfc223022Extension)extension).LifetimeScope.Resolve<Ngfc223022>();
                Assert.Equal(OutputConfiguration.Switch, device.GetOutputConfiguration(0));
                Assert.Equal(OutputConfiguration.Blind, device.GetOutputConfiguration(1));
                Assert.Equal(SessionState.ReadWriteAccessAndSessionIsRunning, actuator.SessionState);

                var services = ((Ngfc223022Extension)extension).LifetimeScope.Resolve<INgfcParameterServices>();
                var switchService = services.GetService<INgfcSwitchService>();
                var switchParameters = switchService.GetNgfcSwitchParameters(switchChannel);
                Assert.True(switchParameters.OutputInverted);
                Assert.False(switchParameters.AutomaticSwitchOff);
                Assert.Equal(3, switchParameters.InternalLogicThreshold);
                Assert.Equal(AssignedSafetyType.OutputSafety1, switchParameters.SelectedSafetyAlarm2Type);

                var blind = services.GetService<INgfcBlindService>().GetNgfcBlindParameters(blindChannel);
                Assert.Equal(16, blind.Scenes.Count);
                Assert.Equal(1, blind.Scenes[2].UseScene);
                Assert.Equal(300, blind.Scenes[2].SceneDelay);
                Assert.True(services.GetService<INgfcDeviceService>().GetNgfcDeviceParameters().IsSectorControlEnabled);

                // switching the output on writes its on/off input; the relay state read back follows
                Assert.True(switchService.SetVentilationFlap(switchChannel, true));
                Assert.True(SpinWait.SpinUntil(() => actuator.GetInput(switchChannel, nameof(NgfcSwitchInputHandle.AL_JASSWITCH_ON_OFF)) != null, TimeSpan.FromSeconds(10)));
                Assert.Equal(new byte[] { 1 }, actuator.GetInput(switchChannel, nameof(NgfcSwitchInputHandle.AL_JASSWITCH_ON_OFF)));
                var status = new System.Collections.Concurrent.BlockingCollection<byte[]>();
                switchService.GetVentilationFlapStatus(switchChannel, status.Add);
                Assert.True(status.TryTake(out var relay, TimeSpan.FromSeconds(10)));
                Assert.Equal(1, relay.Last());

                // moving the blind down writes its up/down input with 1 (down)
                Assert.True(services.GetService<INgfcBlindService>().MoveDown(blindChannel));
                Assert.True(SpinWait.SpinUntil(() => actuator.GetInput(blindChannel, nameof(NgfcBlindInputHandle.AL_JASBLIND_UP_DOWN)) != null, TimeSpan.FromSeconds(10)));
                Assert.Equal(new byte[] { 1 }, actuator.GetInput(blindChannel, nameof(NgfcBlindInputHandle.AL_JASBLIND_UP_DOWN)));

                connection.CloseConnection();
            }
        }

        private static ConnectionController Connect(IContainer container, out Ngfc223022Extension extension)
        {
            var extensionsManager = DeviceToolStartTests.LoadExtensions(container);
            var connection = container.Resolve<ConnectionController>();
            connection.SelectedConnectionInterface = new ConnectionInterface { Name = "USB0", Index = 0, Type = ConnectionType.Usb };
            Assert.True(connection.OpenConnection(Address).IsConnected);
            extension = (Ngfc223022Extension)extensionsManager.SetMatchingExtension(connection.DeviceType);
            return connection;
        }

        [Fact]
        public void A_two_bit_forced_operation_after_the_write_session_ended_begins_a_new_one()
        {
            var actuator = PutActuatorOnTheBus(OutputConfiguration.Shutter);
            lanleLor.CommunicationModel.TimeDrivenCommandQueue.Instance.ExecutionsPerSecond = 50;
            using (var container = Bootstrapper.BuildContainer(TestSettings.Create(), new[] { typeof(Ngfc223022Extension).Assembly }, new Autofac.Module[] { new NoMessageBoxes() }))
            {
                var connection = Connect(container, out var extension);
                Assert.NotEqual(ExtensionInitializationResult.Failed, connection.InitializeExtension(extension));
                var services = extension.LifetimeScope.Resolve<INgfcParameterServices>();
                foreach (var write in new Func<bool>[]
                {
                    () => services.GetService<INgfcShutterService>().Set2BitForcedOperation(actuator.OutputChannel(0), true, true, ForcedOperationMode.Activated2Bit),
                    () => services.GetService<INgfcBlindService>().Set2BitForcedOperation(actuator.OutputChannel(1), true, true, ForcedOperationMode.Activated2Bit),
                })
                {
                    services.RevokeSession();
                    Assert.True(SpinWait.SpinUntil(() => actuator.SessionState == SessionState.NoAccessAndSessionIsStopped, TimeSpan.FromSeconds(10)));
                    Assert.True(write());
                    Assert.Equal(SessionState.ReadWriteAccessAndSessionIsRunning, actuator.SessionState);
                }
                connection.CloseConnection();
            }
        }

        [Fact]
        public void A_channel_without_a_function_that_reports_none_does_not_stop_the_initialization()
        {
            var actuator = PutActuatorOnTheBus();
            // channel 4 has no function: its read of selected functions answers an empty list
            SimulatedBus.Devices.Single().FunctionPropertyHandler = (objectIndex, propertyId, request) =>
            {
                var answer = actuator.Answer(objectIndex, propertyId, request);
                return propertyId == 208 && request[1] == 9 && request[4] == 4 ? answer.Take(4).ToArray() : answer;
            };
            lanleLor.CommunicationModel.TimeDrivenCommandQueue.Instance.ExecutionsPerSecond = 50;
            using (var container = Bootstrapper.BuildContainer(TestSettings.Create(), new[] { typeof(Ngfc223022Extension).Assembly }, new Autofac.Module[] { new NoMessageBoxes() }))
            {
                var connection = Connect(container, out var extension);
                var initialization = System.Threading.Tasks.Task.Run(() => connection.InitializeExtension(extension));
                Assert.True(initialization.Wait(TimeSpan.FromSeconds(30)));
                var device = extension.LifetimeScope.Resolve<Ngfc223022>();
                Assert.Equal(OutputConfiguration.Switch, device.GetOutputConfiguration(0));
                Assert.Equal(OutputConfiguration.Blind, device.GetOutputConfiguration(1));
                connection.CloseConnection();
            }
        }

        [Fact]
        public void In_simulation_mode_the_extensions_simulated_device_answers_as_the_actuator()
        {
            using (var container = Bootstrapper.BuildContainer(TestSettings.Create(), new System.Reflection.Assembly[0], new Autofac.Module[0]))
            {
                var extension = new Ngfc223022Extension(container.Resolve<IBranding>(), null, null, null);
                var simulatedDevices = container.Resolve<IRegisteredSimulatedDevices>();
                simulatedDevices.RegisterSimulatedDevices(new IExtension[] { extension });
                var simulatedDevice = simulatedDevices.AvailableDevices.Single();
                Assert.Equal("JRA/S2.230.2.2", simulatedDevice.Address);
                Assert.Equal(new byte[] { 0x00, 0x02, 0xB1, 0x00, 0x10 }, (byte[])simulatedDevice.Read("Application"));

                var access = new SimulatedDeviceAccess(new ConnectionStatistics(), simulatedDevices);
                Assert.True(access.OpenConnection(string.Empty, simulatedDevice.Address).IsConnected);
                // the selected function of channel 20 (output B): a switch
                Assert.Equal(new byte[] { 9, 4, 0, 20, 0xE0, 0x3E },
                    access.InvokeFunctionProperty("ReadSelectedFunction", 0, 208, new byte[] { 0, 9, 3, 0, 20, 9 }).ToArray());
                // the device channel's first parameter (sector control), one byte
                Assert.Equal(new byte[] { 1, 3, 0, 1, 0 },
                    access.InvokeFunctionProperty("ReadParameterOneChannel", 0, 209, new byte[] { 0, 1, 4, 0, 1, 1, 3 }).ToArray());
            }
        }

        /// <summary>The assembly's types that load here (those deriving from WPF types do not under Mono).</summary>
        private static System.Collections.Generic.IEnumerable<Type> LoadableTypes(System.Reflection.Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (System.Reflection.ReflectionTypeLoadException ex)
            {
                return ex.Types.Where(t => t != null);
            }
        }

        [Fact]
        public void Every_actuator_type_has_a_device_description_that_reads_completely()
        {
            var deviceTypes = LoadableTypes(typeof(Ngfc223022).Assembly)
                .Select(t => t.GetField("NgfcDeviceType", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static))
                .Where(f => f != null).Select(f => (ushort)f.GetValue(null)).ToList();
            Assert.Equal(15, deviceTypes.Count);
            foreach (var deviceType in deviceTypes)
            {
                var actuator = new SimulatedNgfcActuator(deviceType);
                Assert.NotEmpty(actuator.Description.Functions);
                Assert.All(actuator.Description.Functions, f => Assert.NotNull(f.FunctionInfo));
                Assert.All(actuator.Description.Functions.SelectMany(f => f.Parameters.All()), p => Assert.NotNull(p.ParameterInfo?.DatapointTypeInfo));
                Assert.All(actuator.Description.Functions.SelectMany(f => f.Inputs), i => Assert.NotNull(i.PairingInfo));
            }
        }
    }
}
