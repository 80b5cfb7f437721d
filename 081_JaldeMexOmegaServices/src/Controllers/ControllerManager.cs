/*
 * Stores the project's controller settings as a named blob inside the installation and rebuilds
 * them on load. Save writes the controller as JSON text wrapped in one more JSON string layer.
 * Load unwraps string tokens from one reader in order and hooks the result into the core model.
 * Helpers report whether the installation holds Modbus, CYTEZA or Zigbee devices and find the
 * controller's service-bus device.
 */
using Newtonsoft.Json;
using JaldeMex.Omega.Configuration;
using Welsaria.Omega.Core.Design;
using Welsaria.Omega.Core.Library.Products;
using Welsaria.Omega.Core.Model;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;


namespace JaldeMex.Omega.Services.Controllers
{
    public class ControllerManager : IControllerManager
    {
        private readonly JsonSerializer serializer = new JsonSerializer();

        private const string ControllerBlobName = "controller-blob";

        public Controller ConfiguredController { get; set; }

        public void Save(Controller controller)
        {
            using (var stream = new MemoryStream())
            {
                using (var writer = new JsonTextWriter(new StreamWriter(stream)))
                {
                    // The controller becomes JSON text, then that text is written as a single JSON
                    // string token, so Load has to read a string before parsing the controller.
                    serializer.Serialize(writer, JsonConvert.SerializeObject(controller));
                    writer.Flush();
                    InstallationDesigner.GetInstallation().SaveBlob(ControllerBlobName, stream.ToArray());
                }
            }
        }

        public Controller Load(Installation installation, bool replaceControllerType)
        {
            Controller controller = null;
            Controller configuredController = null;
            var blob = installation?.GetBlob(ControllerBlobName);

            if (blob != null)
                using (var reader = new JsonTextReader(new StreamReader(new MemoryStream(blob))))
                {
                    // The single string token is read once: it is parsed into the working controller
                    // and parsed again into a separate configured copy.
                    var controllerJson = serializer.Deserialize<string>(reader);
                    controller = JsonConvert.DeserializeObject<Controller>(controllerJson);
                    configuredController = JsonConvert.DeserializeObject<Controller>(controllerJson);
                    // ConfiguredController changes only when a controller was read; with no
                    // installation or no blob, null is returned and ConfiguredController keeps its
                    // old value.
                    if (controller != null)
                    {
                        controller.AddCoreController(replaceControllerType);
                        ConfiguredController = configuredController;
                        controller.AddSubscriptions();
                    }
                }

            return controller;
        }

        public bool AreModbusDevicesPresent(Installation installation)
        {
            // Gives false rather than an exception when no installation is loaded.
            return installation != null && installation.GetBusDevices(BusType.Modbus).Any();
        }

        public bool AreCytezaDevicesPresent(Installation installation)
        {
            return installation != null && installation.GetBusDevices(BusType.Cyteza).Any();
        }

		public bool AreZigbeeDevicesPresent(Installation installation)
		{
            return installation != null && installation.GetBusDevices(BusType.Zigbee).Any();

        }

        public BusDevice GetControllerDevice()
        {
            // First throws when there are no buildings, and the null check covers only a null
            // first entry. The result is that building's first Service-bus device, or null.
            var domain = InstallationDesigner.GetInstallation().GetBuildings().First();
            return domain?.GetBusDevices(BusType.Service).FirstOrDefault();
        }
    }
}
