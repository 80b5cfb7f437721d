using System.Reflection;
using BOSConfig.Editors.Devices.EIB;
using RenriLia.EIB.Config.Import;
using RenriLia.EIB.Driver.Common;
using Xunit;

namespace BOSConfig.Tests
{
    /// <summary>The group addresses read from the ETS export that the KNX import opens.</summary>
    public class ETSImportTests
    {
        [Fact]
        public void AnEsfExportEndingInAnEmptyLineIsRead()
        {
            var file = Path.GetTempFileName();
            File.WriteAllText(file, "Project\r\nLights.Ground.1/1/0\tKitchen\tEIS 1 'Switching' (1 Bit)\tLow\r\n\r\n");

            var objects = (List<ImportObject>)typeof(ETSImport).GetMethod("ParseEsf", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { file });

            var kitchen = Assert.Single(objects);
            Assert.Equal(("Kitchen", "1/1/0", "Lights\\Ground", CytezaDataPointTypes.switchable), (kitchen.DeviceName, kitchen.EIBAddress, kitchen.Path, kitchen.EIBDeviceType));
            File.Delete(file);
        }
    }
}
