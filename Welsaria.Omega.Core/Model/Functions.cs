/*
 * Functions (channels) of devices and their parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welsaria.Omega.Core.Library.ChannelTypes;
using Welsaria.Omega.Core.Library.ParameterTypes;

namespace Welsaria.Omega.Core.Model
{
    public enum FunctionType
    {
        InputFunction,
        OutputFunction,
        External,
        System,
    }

    public interface IFunction
    {
        int Id { get; }
        string Name { get; set; }
        Channel Channel { get; }
        AbstractDevice Device { get; }
        FunctionType FunctionType { get; }
        IReadOnlyCollection<Datapoint> GetDatapoints(Func<Datapoint, bool> filter);
        IReadOnlyCollection<BusParameter> GetParameters(bool allowParameterWithoutEntity = false);
    }

    public abstract class AbstractFunction : IFunction, IDatabaseObject
    {
        private static int _lastId;

        public int Id { get; set; } = System.Threading.Interlocked.Increment(ref _lastId);
        public string Name { get; set; }
        public Channel Channel { get; set; }
        public AbstractDevice Device { get; set; }
        public FunctionType FunctionType { get; set; }
        public Preset Preset { get; set; }
        public string PresetId => Preset?.Id ?? "None";
        public bool IsVisible { get; set; } = true;
        public List<BusParameter> Parameters { get; } = new List<BusParameter>();

        /// <summary>
        /// The function's data type (its main connection code), which linked functions share.
        /// </summary>
        public string DataType => GetDatapoints(null).FirstOrDefault()?.MainCC?.DPT;

        public IReadOnlyCollection<Datapoint> GetDatapoints(Func<Datapoint, bool> filter) =>
            (Channel?.Datapoints ?? new List<Datapoint>()).Where(d => filter == null || filter(d)).ToList();

        /// <summary>
        /// The parameters of the function; without allowParameterWithoutEntity only those that have
        /// a definition.
        /// </summary>
        public IReadOnlyCollection<BusParameter> GetParameters(bool allowParameterWithoutEntity = false) =>
            Parameters.Where(p => allowParameterWithoutEntity || p.Definition != null).ToList();

        public void Save() => Device?.Save();
    }

    public class BusFunction : AbstractFunction
    {
    }

    public class BusParameter
    {
        public BusParameter(ParameterDefinition definition, object parent)
        {
            Definition = definition;
            Parent = parent;
            Value = definition?.DefaultValue;
        }

        private static int _lastId;

        public int Id { get; } = System.Threading.Interlocked.Increment(ref _lastId);
        public ParameterDefinition Definition { get; }

        /// <summary>
        /// The device or function the parameter belongs to.
        /// </summary>
        public object Parent { get; }
        public string Value { get; set; }
    }
}
