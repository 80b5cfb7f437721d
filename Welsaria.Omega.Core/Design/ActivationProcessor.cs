/*
 * Stages parameter changes of one device before they are committed. A function counts as
 * active while at least one of its parameters holds a value; ComputeActivation tells whether the
 * staged values change that set.
 */
using System.Collections.Generic;
using System.Linq;
using Welsaria.Omega.Core.Model;

namespace Welsaria.Omega.Core.Design
{
    public class ProcessingParameter
    {
        public ProcessingParameter(BusParameter parameter)
        {
            Parameter = parameter;
            Value = parameter.Value;
            OldValue = parameter.Value;
        }

        public BusParameter Parameter { get; }

        /// <summary>
        /// The staged value.
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// The value at the last commit.
        /// </summary>
        public string OldValue { get; internal set; }
    }

    public class ActivationProcessor
    {
        private readonly AbstractDevice _device;
        private HashSet<IFunction> _committedActive;
        private HashSet<IFunction> _computedActive;

        public ActivationProcessor(AbstractDevice device)
        {
            _device = device;
            _committedActive = ActiveFunctions(useStaged: false);
            _computedActive = _committedActive;
        }

        public Dictionary<BusParameter, ProcessingParameter> ProcessingParameters { get; } = new Dictionary<BusParameter, ProcessingParameter>();

        public bool HasFunctionActivationsChanged { get; private set; }

        public ProcessingParameter GetProcessingParameter(BusParameter parameter)
        {
            if (!ProcessingParameters.TryGetValue(parameter, out var processing))
            {
                processing = new ProcessingParameter(parameter);
                ProcessingParameters.Add(parameter, processing);
            }
            return processing;
        }

        /// <summary>
        /// Stages the parameter; with commit, commits all staged values at once.
        /// </summary>
        public void AddUpdatedParameter(ProcessingParameter parameter, bool commit)
        {
            ProcessingParameters[parameter.Parameter] = parameter;
            if (commit)
                Commit();
        }

        public void ComputeActivation(bool allowApply)
        {
            _computedActive = ActiveFunctions(useStaged: true);
            HasFunctionActivationsChanged = !_computedActive.SetEquals(_committedActive);
            if (allowApply && !HasFunctionActivationsChanged)
                _committedActive = _computedActive;
        }

        public IEnumerable<IFunction> GetActiveFunctions() => _computedActive.ToList();

        public void Commit()
        {
            foreach (var processing in ProcessingParameters.Values)
            {
                processing.Parameter.Value = processing.Value;
                processing.OldValue = processing.Value;
            }
            _committedActive = ActiveFunctions(useStaged: false);
            _computedActive = _committedActive;
            HasFunctionActivationsChanged = false;
            _device?.Save();
        }

        private HashSet<IFunction> ActiveFunctions(bool useStaged)
        {
            var functions = (_device as BusDevice)?.GetAllFunctions() ?? (IEnumerable<IFunction>)new IFunction[0];
            return new HashSet<IFunction>(functions.Where(f => f.GetParameters(true).Any(p =>
                !string.IsNullOrEmpty(useStaged && ProcessingParameters.TryGetValue(p, out var staged) ? staged.Value : p.Value))));
        }
    }
}
