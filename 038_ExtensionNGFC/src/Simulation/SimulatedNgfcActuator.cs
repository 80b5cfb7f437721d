using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;
using Extension.NGFC.Communication.Model.Handle;
using Extension.NGFC.Model;
using Pellabex.Binary.Utils;
using Pellabex.Communication;
using Pellabex.Models;
using Pellabex.Utils;
using Pellabex.Xml.Processing;
using Pellabex.Xml.Processing.Dependencies.Operands;
using Pellabex.Xml.Processing.Dependencies.Operators;

namespace Extension.NGFC.Simulation
{
    /// <summary>
    /// An NGFC actuator that answers the tool's function property calls the way the device does,
    /// from the device description embedded in this assembly: the client session (object 0, property
    /// 208), selected functions, parameter values and channel names (209), state values (227) and
    /// input writes (218). Every request starts with a reserved byte, the service id and the service
    /// length, mostly followed by the channel index; every answer starts with the service id, the
    /// answer's length after that byte and the channel index.
    /// The simulated device mode answers with it, and the tests put it on the bus stand-in.
    /// </summary>
    public class SimulatedNgfcActuator
    {
        private const string XmlFilesPrefix = "Extension.NGFC.Description.Xml.Files";
        private const string DeviceDefinitionsPrefix = XmlFilesPrefix + ".DeviceDefinitions";

        private readonly object _lock = new object();
        private readonly Dictionary<ushort, ushort> _selectedFunctions = new Dictionary<ushort, ushort>();
        private readonly Dictionary<Tuple<ushort, byte>, byte[]> _parameters = new Dictionary<Tuple<ushort, byte>, byte[]>();
        private readonly Dictionary<Tuple<ushort, byte>, string> _strings = new Dictionary<Tuple<ushort, byte>, string>();
        private readonly Dictionary<Tuple<ushort, byte>, byte[]> _inputs = new Dictionary<Tuple<ushort, byte>, byte[]>();
        private readonly Dictionary<Tuple<ushort, byte>, byte[]> _states = new Dictionary<Tuple<ushort, byte>, byte[]>();

        /// <summary>The actuator of the device type, its outputs configured as given (the rest as switches).</summary>
        public SimulatedNgfcActuator(ushort deviceType, params OutputConfiguration[] outputs)
        {
            Description = ReadDescription(deviceType);
            var outputChannels = Description.Channels.Where(c => c.FunctionReferences.Count > 1).ToList();
            foreach (var channel in Description.Channels)
            {
                var index = Convert.ToUInt16(channel.Index, 16);
                var output = outputChannels.IndexOf(channel);
                ushort function = 0;
                if (output >= 0)
                    function = FunctionOf(output < outputs.Length ? outputs[output] : OutputConfiguration.Switch);
                else if (channel.FunctionReferences.Count == 1)
                    function = Convert.ToUInt16(channel.FunctionReferences[0].Id, 16);
                _selectedFunctions[index] = function;
                if (output >= 0)
                    _strings[Key(index, ParameterIndex(function, "_DESCRIPTION"))] = "Output " + (char)('A' + output);
            }
            SessionState = SessionState.NoAccessAndSessionIsStopped;
        }

        public DeviceDescription Description { get; }

        public SessionState SessionState { get; private set; }

        /// <summary>The one-based channel index of the output (its position among the output channels).</summary>
        public ushort OutputChannel(int output)
        {
            return Convert.ToUInt16(Description.Channels.Where(c => c.FunctionReferences.Count > 1).ElementAt(output).Index, 16);
        }

        public ushort SelectedFunction(ushort channel)
        {
            lock (_lock) return _selectedFunctions.TryGetValue(channel, out var f) ? f : (ushort)0;
        }

        /// <summary>Sets a parameter of the channel's selected function (most significant byte first).</summary>
        public void SetParameter(ushort channel, string handle, uint value)
        {
            var parameter = Parameter(SelectedFunction(channel), handle);
            var length = parameter.ParameterInfo.DatapointTypeInfo.Length / 8;
            var bytes = new byte[length];
            for (var i = 0; i < length; i++)
                bytes[length - 1 - i] = (byte)(value >> (8 * i));
            lock (_lock) _parameters[Key(channel, Convert.ToByte(parameter.Index, 16))] = bytes;
        }

        public byte[] GetInput(ushort channel, string handle)
        {
            var input = Function(SelectedFunction(channel)).Inputs.First(i => i.PairingInfo.Handle == handle);
            lock (_lock) return _inputs.TryGetValue(Key(channel, Convert.ToByte(input.Index, 16)), out var v) ? v : null;
        }

        public byte[] Answer(byte objectIndex, byte propertyId, byte[] request)
        {
            if (request == null || request.Length < 3)
                return new byte[0];
            lock (_lock)
            {
                switch (propertyId)
                {
                    case 208:
                        return AnswerDeviceService(request);
                    case 209:
                        return AnswerParameterService(request);
                    case 227:
                        return AnswerStateService(request);
                    case 218:
                        return AnswerWrite(request);
                    default:
                        return new byte[0];
                }
            }
        }

        private byte[] AnswerDeviceService(byte[] request)
        {
            var service = request[1];
            switch (service)
            {
                case 18:
                    var control = (ClientSessionControl)request[5];
                    if (control == ClientSessionControl.StartClientSession)
                        SessionState = SessionState.ReadWriteAccessAndSessionIsRunning;
                    else if (control == ClientSessionControl.RevokeClientSession)
                        SessionState = SessionState.NoAccessAndSessionIsStopped;
                    return Reply(service, 0, 1, (byte)SessionState, 0, 0, 0);
                case 17:
                    return Reply(service, 0, 1, (byte)SessionState, 0, 0, 0);
                case 9:
                    var channel = ChannelOf(request);
                    var function = _selectedFunctions.TryGetValue(channel, out var f) ? f : (ushort)0;
                    return Reply(service, channel, (byte)(function >> 8), (byte)function);
                default:
                    return Reply(service, 0);
            }
        }

        private byte[] AnswerParameterService(byte[] request)
        {
            var service = request[1];
            switch (service)
            {
                case 1:
                {
                    var channel = ChannelOf(request);
                    var responseLength = request[6];
                    var values = new List<byte>();
                    foreach (var parameter in ValueParameters(channel).Where(p => Convert.ToByte(p.Index, 16) >= request[5]))
                    {
                        if (values.Count >= responseLength - 2)
                            break;
                        values.AddRange(Value(channel, parameter));
                    }
                    return Reply(service, channel, values.Take(responseLength - 2).ToArray());
                }
                case 6:
                {
                    var channel = ChannelOf(request);
                    var values = new List<byte>();
                    foreach (var index in request.Skip(5))
                    {
                        var parameter = ValueParameters(channel).FirstOrDefault(p => Convert.ToByte(p.Index, 16) == index);
                        if (parameter != null)
                            values.AddRange(Value(channel, parameter));
                    }
                    return Reply(service, channel, values.ToArray());
                }
                case 4:
                {
                    var channel = ChannelOf(request);
                    _strings.TryGetValue(Key(channel, request[5]), out var text);
                    var characters = Encoding.ASCII.GetBytes(text ?? string.Empty).Concat(Enumerable.Repeat((byte)0, 256));
                    return Reply(service, channel, characters.Skip(request[6]).Take(request[7]).ToArray());
                }
                case 2:
                {
                    var triples = Triples(request);
                    var values = new List<byte>();
                    foreach (var t in triples)
                    {
                        var parameter = ValueParameters(t.Item1).FirstOrDefault(p => Convert.ToByte(p.Index, 16) == t.Item2);
                        if (parameter != null)
                            values.AddRange(Value(t.Item1, parameter));
                    }
                    return Reply(service, 0, values.ToArray());
                }
                default:
                    return Reply(service, 0);
            }
        }

        private byte[] AnswerStateService(byte[] request)
        {
            var service = request[1];
            switch (service)
            {
                case 1:
                {
                    var channel = ChannelOf(request);
                    var length = Math.Max(0, request[6] - 2);
                    return Reply(service, channel, State(channel, request[5], length));
                }
                case 2:
                {
                    var triples = Triples(request);
                    var frameLength = request[request.Length - 1];
                    var valueLength = triples.Count == 0 ? 1 : Math.Max(1, (frameLength - 2) / triples.Count - 1);
                    return Reply(service, 0, triples.SelectMany(t => State(t.Item1, t.Item2, valueLength)).ToArray());
                }
                default:
                    return Reply(service, 0);
            }
        }

        private byte[] AnswerWrite(byte[] request)
        {
            var service = request[1];
            var channel = ChannelOf(request);
            if (service == 0x86 && request.Length >= 7)
            {
                var input = request[5];
                var length = request[6];
                var value = request.Skip(7).Take(length).ToArray();
                _inputs[Key(channel, input)] = value;
                React(channel, input, value);
            }
            return Reply(service, channel, 0);
        }

        /// <summary>What the actuator does with an input: a switch output's on/off input closes or opens its relay.</summary>
        private void React(ushort channel, byte inputIndex, byte[] value)
        {
            var function = SelectedFunction(channel);
            var input = Function(function)?.Inputs.FirstOrDefault(i => Convert.ToByte(i.Index, 16) == inputIndex);
            if (input?.PairingInfo?.Handle == NgfcSwitchInputHandle.AL_JASSWITCH_ON_OFF.ToString())
                _states[Key(channel, (byte)NgfcSwitchStateHandle.STA_SVF_RELAY_CLOSED)] = new[] { value.LastOrDefault() };
        }

        private byte[] State(ushort channel, byte index, int length)
        {
            _states.TryGetValue(Key(channel, index), out var value);
            var bytes = new byte[length];
            if (value != null)
                Array.Copy(value, Math.Max(0, value.Length - length), bytes, Math.Max(0, length - value.Length), Math.Min(length, value.Length));
            return bytes;
        }

        private IEnumerable<IParameter> ValueParameters(ushort channel)
        {
            var function = Function(SelectedFunction(channel));
            if (function == null)
                return Enumerable.Empty<IParameter>();
            return function.Parameters.All().Where(p => !(p is ParameterArray)).OrderBy(p => Convert.ToByte(p.Index, 16));
        }

        private byte[] Value(ushort channel, IParameter parameter)
        {
            if (_parameters.TryGetValue(Key(channel, Convert.ToByte(parameter.Index, 16)), out var value))
                return value;
            return new byte[parameter.ParameterInfo.DatapointTypeInfo.Length / 8];
        }

        private Function Function(ushort id)
        {
            var hex = HexUtils.ConvertToHexString(id);
            return Description.Functions.FirstOrDefault(f => f.Id == hex);
        }

        private IParameter Parameter(ushort function, string handle)
        {
            return Function(function).Parameters.All().First(p => p.ParameterInfo.Handle == handle);
        }

        private byte ParameterIndex(ushort function, string handleEnd)
        {
            var parameter = Function(function)?.Parameters.All().FirstOrDefault(p => p.ParameterInfo.Handle.EndsWith(handleEnd));
            return parameter == null ? (byte)0 : Convert.ToByte(parameter.Index, 16);
        }

        private static ushort FunctionOf(OutputConfiguration configuration)
        {
            switch (configuration)
            {
                case OutputConfiguration.Blind:
                    return (ushort)NgfcFunctionHandle.FID_JASBLIND;
                case OutputConfiguration.Shutter:
                    return (ushort)NgfcFunctionHandle.FID_JASSHUTTER;
                case OutputConfiguration.Switch:
                    return (ushort)NgfcFunctionHandle.FID_JASSWITCH;
                default:
                    return 0;
            }
        }

        private static ushort ChannelOf(byte[] request)
        {
            return request.Length < 5 ? (ushort)0 : BigEndian.Create(request[3], request[4]);
        }

        /// <summary>The (channel, index) pairs of a request for several channels: three bytes each, then the frame length.</summary>
        private static List<Tuple<ushort, byte>> Triples(byte[] request)
        {
            var body = request.Skip(3).Take(request.Length - 4).ToArray();
            var triples = new List<Tuple<ushort, byte>>();
            for (var i = 0; i + 2 < body.Length; i += 3)
                triples.Add(Key(BigEndian.Create(body[i], body[i + 1]), body[i + 2]));
            return triples;
        }

        private static byte[] Reply(byte service, ushort channel, params byte[] payload)
        {
            return new[] { service, (byte)(payload.Length + 2), (byte)(channel >> 8), (byte)channel }.Concat(payload).ToArray();
        }

        private static Tuple<ushort, byte> Key(ushort channel, byte index) => Tuple.Create(channel, index);

        /// <summary>Reads the embedded device definition whose device id is the device type.</summary>
        private static DeviceDescription ReadDescription(ushort deviceType)
        {
            var assembly = typeof(SimulatedNgfcActuator).Assembly;
            var id = HexUtils.ConvertToHexString(deviceType);
            foreach (var name in assembly.GetManifestResourceNames().Where(n => n.StartsWith(DeviceDefinitionsPrefix + ".")))
            {
                if (DeviceId(assembly, name) != id)
                    continue;
                var provider = new XmlFileStreamProvider();
                var pipeline = new Pipeline(provider, new OperatorFactory(), new OperandFactory(), new ExternalDataProvider(provider, new ExternalDataSerializer()));
                return pipeline.ReadDeviceDescription(name.Substring(DeviceDefinitionsPrefix.Length + 1), XmlFilesPrefix, DeviceDefinitionsPrefix, assembly);
            }
            throw new ArgumentException($"No NGFC device description for device type {id}.", nameof(deviceType));
        }

        private static string DeviceId(Assembly assembly, string resourceName)
        {
            using (var stream = assembly.GetManifestResourceStream(resourceName))
            using (var reader = XmlReader.Create(stream))
            {
                return reader.ReadToFollowing("device") ? reader.GetAttribute("id") : null;
            }
        }
    }
}
