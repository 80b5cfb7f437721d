/*
 * Exposes a device's closure level as an integer node value kept in step both ways: setting
 * Closure sends the setClosure command to the parent device, while UpdateValues copies the
 * reported core:ClosureState into the field without sending anything back. IsSupported tells
 * whether a device has both that command and that state.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using BOSCommon.Node.Attributes;
using RenriLia.Somfy.Driver.JSONClasses;
using RenriLia.Somfy.Values;

namespace RenriLia.Somfy.Values
{
    [Serializable]
    [NodeInfo(Icon = "DeviceInteger.svg")]
    public class SomfyValueClosure : SomfyValueBase
    {
        private const string ClosureStateName = "core:ClosureState";
        private const string SetClosureCommandName = "setClosure";
        private int _closure;

        public SomfyValueClosure()
        {
        }

        public SomfyValueClosure(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {
        }

        public override string ValueName => "Closure";

        [NodeValue]
        public int Closure
        {
            get { return _closure; }
            set
            {
                _closure = value;
                OnPropertyChanged(nameof(Closure));
                // Blocks until the command completes, and is skipped when no SomfyBOSDevice parent
                // exists; the field and notification are already updated either way.
                SomfyDevice?.DeviceExecuteAsync(SetClosureCommandName, _closure).GetAwaiter().GetResult();
            }
        }

        public override void UpdateValues(SomfyDeviceStateOrAttribute[] states)
        {
            var state = states.SingleOrDefault(x => x.Name == ClosureStateName);
            // The value goes through ToString and int.TryParse, so a reported 42 sets 42 while
            // 42.5 or a non-number keeps the old value; more than one matching state makes
            // SingleOrDefault throw.
            if (state?.Value != null && int.TryParse(state.Value.ToString(), out var result))
            {
                _closure = result;
                Host.ForcePropertyChange(nameof(Closure));
            }
        }

        public static bool IsSupported(SomfyDevice device)
        {
            var hasSetCommand = device.Definition?.Commands?.FirstOrDefault(x => x.CommandName == SetClosureCommandName) != null;
            var hasState = device.States?.FirstOrDefault(x => x.Name == ClosureStateName) != null;
            return hasSetCommand && hasState;
        }
    }
}
