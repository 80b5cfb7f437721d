/*
 * Extension helpers for DeviceInfo: Append merges property lists by name, and LoadDeviceInfo
 * deserializes a DeviceInfo from an XML manifest resource embedded in a given type's assembly.
 */
using System;
using System.Linq;
using System.Reflection;

namespace lanleLor.Base
{
    public static class DeviceInfoExtension
    {
        #region Public Methods

        public static void Append(this DeviceInfo deviceInfo, DeviceInfo mergedDeviceInfo)
        {
            if (deviceInfo.Properties == null)
            {
                deviceInfo.Properties = new DeviceInfoProperty[0];
            }

            // Existing entries take precedence: a merged property is added only if no current
            // property has the same Name. A null merged list counts as empty, and two same-named
            // entries within the merged list are both kept.
            var propertiesToBeAppended = (mergedDeviceInfo.Properties ?? new DeviceInfoProperty[0])
                .Where(d => deviceInfo.Properties
                    .All(p => p.Name != d.Name));
            deviceInfo.Properties = deviceInfo.Properties.Concat(propertiesToBeAppended).ToArray();
        }

        public static DeviceInfo LoadDeviceInfo(string resourceName, Type type)
        {
            using (var stream = Assembly.GetAssembly(type).GetManifestResourceStream(resourceName))
            {
                var serializer = new System.Xml.Serialization.XmlSerializer(typeof(DeviceInfo));
                if (stream != null)
                {
                    return (DeviceInfo)serializer.Deserialize(stream);
                }
            }

            throw new InvalidOperationException("Failed to retrieve resource: " + resourceName);
        }
        #endregion Public Methods
    }
}
