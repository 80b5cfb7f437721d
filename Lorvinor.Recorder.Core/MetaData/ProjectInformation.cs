/*
 * Project information: names of devices and group addresses and the datapoint types of group
 * addresses, read from a project's metadata. Several sources combine; the first that knows a name
 * answers. IRecorderOptions carries the information a UI has loaded.
 */
using System.Collections.Generic;
using System.Linq;
using Lorvinor.Recorder.Core.Dissector;

namespace Lorvinor.Recorder.Core.MetaData
{
    public interface IProjectInformation
    {
        string Name { get; }

        string GetDeviceName(IndividualAddress address);

        string GetGroupAddressName(GroupAddress address);

        DatapointTypeId? GetDatapointType(GroupAddress address);
    }

    public sealed class MultiProjectInformation : IProjectInformation
    {
        private readonly IProjectInformation[] _sources;

        public MultiProjectInformation(IEnumerable<IProjectInformation> sources)
        {
            _sources = sources.ToArray();
        }

        public string Name => string.Join(", ", _sources.Select(s => s.Name));

        public string GetDeviceName(IndividualAddress address) => _sources.Select(s => s.GetDeviceName(address)).FirstOrDefault(n => n != null);

        public string GetGroupAddressName(GroupAddress address) => _sources.Select(s => s.GetGroupAddressName(address)).FirstOrDefault(n => n != null);

        public DatapointTypeId? GetDatapointType(GroupAddress address) => _sources.Select(s => s.GetDatapointType(address)).FirstOrDefault(n => n != null);
    }

    public interface IRecorderOptions
    {
        IProjectInformation ProjectInformation { get; set; }
    }
}
