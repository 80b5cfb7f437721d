using System;
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using lanleLor.Base;
using lanleLor.Base.Interfaces;
using lanleLor.Base.Interfaces.Communication;
using lanleLor.Calbevio.IoC;
using lanleLor.Calbevio.Model;
using lanleLor.Calbevio.ViewModels;
using lanleLor.Extensibility;
using lanleLor.GUI.Utils;
using Microsoft.Practices.Prism.Events;

namespace lanleLor.Calbevio
{
    /// <summary>
    /// The extension of the weather sensor (device type 41114). After the connection it reads the
    /// sensor's configuration (channels, thresholds, logic, value memories, clock) through the device
    /// model; loading it builds the sensor's screen with one tab per channel or function.
    /// </summary>
    public class CalbevioExtension : ExtensionBase
    {
        public const ushort CalbevioDeviceType = 41114;
        public const string ProductLine = "WZ/S";

        static CalbevioExtension()
        {
            ResourceTools.AddResourceDictionary("pack://application:,,,/Extension.Calbevio;component/Views/Extension.xaml");
        }

        public CalbevioExtension(IBranding branding) : base(branding, new System.Version("1.0"))
        {
            var deviceInfo = new CalbevioDeviceInfoProvider(CalbevioDeviceType, ProductLine).ProvideDeviceInfo();
            DeviceInfo.Append(deviceInfo);
            DeviceInfo.DeviceType = deviceInfo.DeviceType;
            DeviceInfo.NumberOfInputChannels = deviceInfo.NumberOfInputChannels;
        }

        public override string GetProductRange(BrandingMode brandingMode) => ProductLine;

        public override string GetProductLine(BrandingMode brandingMode) => ProductLine;

        public override Autofac.Module GetModule() => new CalbevioModule(DeviceInfo);

        /// <summary>Runs the device model's initial reads one after the other and reports each.</summary>
        public override async Task PerformInitializationAfterConnectionIsEstablishedAsync(ICommunicationController communicationController,
            IExtensionInitializationProgressController progressController)
        {
            var device = LifetimeScope.Resolve<ICalbevioDevice>();
            var operations = device.CreateOperationsToReadInitially().ToList();
            progressController.TotalNumberOfOperationsToBeExecuted += operations.Count;
            foreach (var operation in operations)
            {
                var result = communicationController.ScheduleAndWaitUntilExecuted(operation, Priority.High);
                await progressController.ReportOperationExecutionAsync(operation.UserFriendlyName,
                    result == WaitForAllResult.OK || result == WaitForAllResult.AllExecuted ? ExecutionResult.Success : ExecutionResult.Error);
            }
        }

        public override void Load()
        {
            var viewModel = LifetimeScope.Resolve<CalbevioExtensionViewModel>();
            ViewModel = viewModel;
            InitializeChannelsList(viewModel);
        }

        public override void InitializeSimulationMode()
        {
            SimulatedDevice = new SimulatedDevice { Address = ProductLine, Group = ProductLine };
            SimulatedDeviceGenerator.GenerateProperties(SimulatedDevice);
            RegisterSimulatedApplicationProperty(CalbevioDeviceType);
        }

        protected override void UnloadExtension(IEventAggregator eventAggregator)
        {
            Dispose();
        }
    }
}
