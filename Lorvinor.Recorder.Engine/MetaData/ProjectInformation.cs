/*
 * Project information read from a metadata file (JSON):
 * { "Name": "...", "Devices": { "1.1.1": "name" },
 *   "GroupAddresses": { "1/1/1": { "Name": "...", "DatapointType": "1.001" } } }
 */
using System.Collections.Generic;
using System.IO;
using Lorvinor.Recorder.Core.Dissector;
using Lorvinor.Recorder.Core.MetaData;
using Newtonsoft.Json;

namespace Lorvinor.Recorder.Engine.MetaData
{
    public sealed class ProjectInformation : IProjectInformation
    {
        public string Name { get; set; }

        public Dictionary<string, string> Devices { get; set; } = new();

        public Dictionary<string, GroupAddressInformation> GroupAddresses { get; set; } = new();

        public sealed class GroupAddressInformation
        {
            public string Name { get; set; }
            public string DatapointType { get; set; }
        }

        public static ProjectInformation Load(string fileName)
        {
            var info = JsonConvert.DeserializeObject<ProjectInformation>(File.ReadAllText(fileName)) ?? new ProjectInformation();
            info.Name ??= Path.GetFileNameWithoutExtension(fileName);
            info.Devices ??= new();
            info.GroupAddresses ??= new();
            return info;
        }

        public string GetDeviceName(IndividualAddress address) => Devices.TryGetValue(address.ToString(), out var name) ? name : null;

        public string GetGroupAddressName(GroupAddress address) => GroupAddresses.TryGetValue(address.ToString(), out var ga) ? ga.Name : null;

        public DatapointTypeId? GetDatapointType(GroupAddress address)
            => GroupAddresses.TryGetValue(address.ToString(), out var ga) && DatapointTypeId.TryParse(ga.DatapointType, out var id) ? id : null;
    }
}
