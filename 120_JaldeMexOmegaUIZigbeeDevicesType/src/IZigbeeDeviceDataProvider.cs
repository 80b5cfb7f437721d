/*
 * Contract through which UI code gets everything model-specific about devices: images, names,
 * settings screens, supported models, test data and attribute formatting. Most members are keyed
 * by the hybrid model string. Dravanor model strings reach that key through
 * DravanorModelToHybridModel, and the full list of Dravanor models comes from GetAllDravanorModels.
 * Parameter screens get live values through a callback that the caller supplies.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows;

namespace JaldeMex.Omega.UI.Zigbee.Devices.Types
{
    public interface IZigbeeDeviceDataProvider
    {
        bool IsDeviceDataAvailable { get; }

        string GetAttributeStringValue(string attributeName, object attributeValue);

        FrameworkElement GetConfigurationContent(string modelHybrid, string name, Dictionary<string, object> mapping, Dictionary<string, object> attributes);

        Bitmap GetDeviceImage(string modelHybrid);

        IEnumerable<ZigbeeDeviceInfo> GetDevicesInfo();

        IEnumerable<string> GetAttributeNames();

        ZigbeeDeviceValueInfo GetDeviceValueInfo(string name, object value);

        /// <summary>
        /// queryValue is called with a ZigbeeParameterCallbackInfo and returns a dictionary of
        /// nullable ints, so any entry may carry no value.
        /// </summary>
        Task<FrameworkElement> GetParametersContentAsync(string modelHybrid, string ieeeAddress, System.Func<ZigbeeParameterCallbackInfo, Task<Dictionary<string, int?>>> queryValue);

        bool HasParameters(string modelHybrid);

        string HybridModelToHybridName(string modelHybrid);

        bool IsBatteryPowered(string modelHybrid);

        /// <summary>
        /// The result is nullable, so callers must treat null separately from false.
        /// </summary>
        bool? IsDeviceSupported(string modelDravanor);

        List<string> GetAllDravanorModels();

        string DravanorModelToHybridModel(string modelDravanor);

        /// <summary>
        /// The cluster is a raw int, so a caller holding a ZigbeeDeviceCluster casts it to pass the
        /// numeric ID.
        /// </summary>
        void VerifyAttribute(string attributeName, int cluster, ZigbeeDeviceManufacturer? manufacturer);

        Dictionary<string, string> GetTestData(string modelHybrid);
    }
}
