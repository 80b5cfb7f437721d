/*
 * Functions (channels) of devices and their parameters. A bus function is one channel of a bus
 * device; a load (power device) is itself the one function of its own. A function's kind
 * (FunctionType) says what carries it; its direction says whether it sends (input, a sensor),
 * receives (output, an actuator) or both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Welsaria.Omega.Core.Library.ChannelTypes;
using Welsaria.Omega.Core.Library.ParameterTypes;

namespace Welsaria.Omega.Core.Model
{
    /// <summary>
    /// The kind of a function. As a filter (Link.GetFunctions, GetMembers) All, Name and
    /// GroupAddress take every function, every named one and every one that has datapoints;
    /// InputFunction and OutputFunction take the functions of that direction.
    /// </summary>
    public enum FunctionType
    {
        Bus,
        Power,
        External,
        System,
        ManualOnOff,
        InputFunction,
        OutputFunction,
        GroupAddress,
        Name,
        All,
    }

    public enum FunctionDirection
    {
        Auto = 0,
        Input = 1,
        In = Input,
        INPUT = Input,
        Sensor = Input,
        Output = 2,
        Out = Output,
        OUTPUT = Output,
        Actuator = Output,
        TwoWays = 3,
        BIDIRECTIONAL = TwoWays,
    }

    public interface IFunction
    {
        int Id { get; }
        string Name { get; set; }
        Channel Channel { get; }
        AbstractDevice Device { get; }

        /// <summary>
        /// The identifier of the function's device.
        /// </summary>
        int DeviceId { get; }
        FunctionType FunctionType { get; }
        FunctionDirection Direction { get; }
        ChannelTypePreset Preset { get; }
        /// <summary>
        /// The identifier of the preset ("None" for none); setting it puts the preset of the
        /// channel type with that identifier (none for another).
        /// </summary>
        string PresetId { get; set; }
        bool IsLinked { get; }
        AbstractDevice GetDevice();
        IReadOnlyCollection<Datapoint> GetDatapoints(Func<Datapoint, bool> filter = null);
        IReadOnlyCollection<BusParameter> GetParameters(bool allowParameterWithoutEntity = false);
        BusParameter GetParameter(string id, bool allowParameterWithoutEntity = false);
        IReadOnlyCollection<Link> GetLinks();
        bool IsInLink();

        /// <summary>
        /// Whether the function is in a link of another type than the one given (NoLink: any).
        /// </summary>
        bool IsInLink(LinkType exceptType);
        void Save();
    }

    public static class FunctionFilter
    {
        /// <summary>
        /// Whether the function is taken by the filter (see FunctionType).
        /// </summary>
        public static bool Matches(this IFunction function, FunctionType filter)
        {
            switch (filter)
            {
                case FunctionType.All:
                case FunctionType.Name:
                    return function != null;
                case FunctionType.GroupAddress:
                    return function != null && function.GetDatapoints().Count > 0;
                case FunctionType.InputFunction:
                    return function?.Direction == FunctionDirection.Input;
                case FunctionType.OutputFunction:
                    return function?.Direction == FunctionDirection.Output;
                default:
                    return function?.FunctionType == filter;
            }
        }

        /// <summary>
        /// The function with the answers of its lookups kept after the first ask.
        /// </summary>
        public static CachedFunction WithCache(this IFunction function) => new CachedFunction(function);

        internal static IReadOnlyCollection<Link> LinksOf(Installation installation, IFunction function) =>
            installation?.AllLinks().Where(l => l.GetMember(function) != null).ToList() ?? new List<Link>();
    }

    /// <summary>
    /// Answers lookups on a function that walk the installation once and then keep the answer.
    /// </summary>
    public class CachedFunction
    {
        private IReadOnlyCollection<PowerDevice> connected;
        private IReadOnlyCollection<Link> links;

        public CachedFunction(IFunction function)
        {
            Function = function;
        }

        public IFunction Function { get; }

        /// <summary>
        /// The loads the function drives (none for a load).
        /// </summary>
        public IReadOnlyCollection<PowerDevice> GetConnectedFunctions() =>
            connected ?? (connected = (Function as BusFunction)?.GetConnectedFunctions() ?? new PowerDevice[0]);

        public IReadOnlyCollection<Link> GetLinks() => links ?? (links = Function.GetLinks());
    }

    /// <summary>
    /// An object of the model known by its identifier.
    /// </summary>
    public interface IDatabaseObjectWithIntId
    {
        int Id { get; }
    }

    public abstract class AbstractFunction : IFunction, IDatabaseObject, IDatabaseObjectWithIntId
    {
        public int Id { get; set; } = Ids.Next();
        public string Name { get; set; }
        public Channel Channel { get; set; }

        [JsonIgnore]
        public AbstractDevice Device { get; set; }

        [JsonIgnore]
        public int DeviceId => Device?.Id ?? 0;
        public virtual FunctionType FunctionType { get; set; } = FunctionType.Bus;

        /// <summary>
        /// The direction of the channel type (its datapoints: only outputs make an input function,
        /// a sensor; only inputs an output function, an actuator), unless one is set.
        /// </summary>
        public FunctionDirection? DirectionOverride { get; set; }

        [JsonIgnore]
        public FunctionDirection Direction => DirectionOverride ?? DirectionOf(Channel);
        public ChannelTypePreset Preset { get; set; }
        [JsonIgnore]
        public string PresetId
        {
            get => Preset?.Id ?? "None";
            set => Preset = Channel?.Type?.Presets.FirstOrDefault(p => p.Id == value);
        }
        public bool IsVisible { get; set; } = true;
        public List<BusParameter> Parameters { get; } = new List<BusParameter>();

        /// <summary>
        /// The function's data type (its main connection code), which linked functions share.
        /// </summary>
        [JsonIgnore]
        public string DataType => GetDatapoints(null).FirstOrDefault()?.MainCC?.DPT;

        [JsonIgnore]
        public bool IsLinked => IsInLink();

        public AbstractDevice GetDevice() => Device;

        public IReadOnlyCollection<Datapoint> GetDatapoints(Func<Datapoint, bool> filter = null) =>
            (Channel?.GetDatapoints() ?? new List<Datapoint>()).Where(d => filter == null || filter(d)).ToList();

        /// <summary>
        /// The parameters of the function; without allowParameterWithoutEntity only those that have
        /// a definition.
        /// </summary>
        public IReadOnlyCollection<BusParameter> GetParameters(bool allowParameterWithoutEntity = false) =>
            Parameters.Where(p => allowParameterWithoutEntity || p.Definition != null).ToList();

        public BusParameter GetParameter(string id, bool allowParameterWithoutEntity = false) =>
            GetParameters(allowParameterWithoutEntity).FirstOrDefault(p => p.Definition?.Id == id);

        public IReadOnlyCollection<Link> GetLinks() => FunctionFilter.LinksOf(Device?.Installation, this);

        public bool IsInLink() => GetLinks().Count > 0;

        public bool IsInLink(LinkType exceptType) => GetLinks().Any(l => l.LinkType != exceptType);

        public void Save() => Device?.Save();

        internal static FunctionDirection DirectionOf(Channel channel)
        {
            var datapoints = channel?.GetDatapoints() ?? new List<Datapoint>();
            if (datapoints.Count == 0)
                return FunctionDirection.Auto;
            if (datapoints.All(d => d.IsOutput))
                return FunctionDirection.Input;
            if (datapoints.All(d => !d.IsOutput))
                return FunctionDirection.Output;
            return FunctionDirection.TwoWays;
        }
    }

    public class BusFunction : AbstractFunction
    {
        [JsonIgnore]
        public BusDevice BusDevice => Device as BusDevice;

        /// <summary>
        /// Whether the function drives a load.
        /// </summary>
        [JsonIgnore]
        public bool IsConnected => GetConnectedFunctions().Count > 0;

        /// <summary>
        /// The loads this function drives.
        /// </summary>
        public IReadOnlyCollection<PowerDevice> GetConnectedFunctions() =>
            Device?.Installation?.GetDevices(DeviceType.Load).OfType<PowerDevice>().Where(l => l.ConnectedFunctions.Contains(this)).ToList()
            ?? new List<PowerDevice>();

        /// <summary>
        /// The panel connectors (wires from a panel) this function feeds.
        /// </summary>
        public IReadOnlyCollection<PanelConnector> GetPanelConnectors() =>
            Device?.Installation?.GetAllDomains().SelectMany(d => d.PanelConnectors).Where(c => c.Function == this).ToList()
            ?? new List<PanelConnector>();
    }

    public class BusParameter
    {
        [JsonConstructor]
        private BusParameter()
        {
        }

        public BusParameter(ParameterDefinition definition, object parent)
        {
            Definition = definition;
            Parent = parent;
            Value = definition?.DefaultValue;
        }

        public int Id { get; set; } = Ids.Next();
        public ParameterDefinition Definition { get; set; }

        /// <summary>
        /// The device or function the parameter belongs to.
        /// </summary>
        [JsonIgnore]
        public object Parent { get; internal set; }
        public string Value { get; set; }
    }

    /// <summary>
    /// Identifiers of the model's objects: unique in the process, and above every identifier of a
    /// project that was read.
    /// </summary>
    public static class Ids
    {
        private static int _last;

        public static int Next() => System.Threading.Interlocked.Increment(ref _last);

        public static void Reserve(int id)
        {
            int last;
            while ((last = _last) < id && System.Threading.Interlocked.CompareExchange(ref _last, id, last) != last)
            {
            }
        }
    }
}
