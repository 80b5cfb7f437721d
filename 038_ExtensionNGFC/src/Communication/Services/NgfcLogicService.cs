/*
 * Reads and writes the settings of one logic function per device channel through scheduled
 * communication operations. GetAllNgfcLogicParametersOperation should run before the cache is
 * used, because the per-channel operation count it stores is what HasAllParameters compares
 * against and what each new NgfcLogic receives. A response callback fills the necessary-logic
 * list, and Clear empties both caches and the base class's ReadAllChannelParameters together.
 * Writes are scheduled once at medium priority, input-value writes only after DependencyChecker
 * allows them. Reads are scheduled as repetitive low-priority operations that hand raw response
 * bytes to a caller-supplied action.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Pellabex.Binary.Utils;
using System.Text;
using Pellabex.Utils;
using Extension.NGFC.Communication.Model;
using Pellabex.Communication.Services;
using Pellabex.Communication.Services.Interfaces;
using Pellabex.Communication.Requests;
using Pellabex.Communication;
using Pellabex.Binary;
using lanleLor.Base;
using lanleLor.Base.Interfaces;
using lanleLor.Base.Interfaces.Communication;
using Pellabex.Interfaces;
using Pellabex.Models;
using Extension.NGFC.Communication.Services.Interfaces;
using Extension.NGFC.Xml.Interfaces;
using Extension.NGFC.Communication.Model.Handle;

namespace Extension.NGFC.Communication.Services
{
    /// <summary>
    /// Holds two caches filled from device responses, plus a per-channel operation count, on top of
    /// the shared plumbing in BaseService (Session, Builder, CommunicationController,
    /// DeviceDescriptionProvider, ReadAllChannelParameters). Every write and read method follows
    /// the same pattern: resolve a parameter index, build a payload, wrap it in a named operation,
    /// schedule it.
    /// </summary>
    public class NgfcLogicService : BaseService, INgfcLogicService
    {
        /// <summary>
        /// One NgfcLogic per channel index, created lazily by GetNgfcLogicParameters and reused on
        /// later lookups until Clear swaps in a new list.
        /// </summary>
        private List<NgfcLogic> _ngfcLogics;
        /// <summary>
        /// Filled only by the response callback registered in
        /// GetAllNecessaryNgfcLogicParametersOperation; each response appends, so a second request
        /// without Clear in between adds a second set of entries.
        /// </summary>
        private List<NecessaryNgfcLogic> _necessaryNgfcLogics;

        private readonly INgfcBackgroundParameterReaderService _backgroundParameterReaderService;
        /// <summary>
        /// Set by GetAllNgfcLogicParametersOperation from the number of operations it built, and
        /// stays 0 until then. Clear does not reset it, so it keeps the last computed value across
        /// a Clear.
        /// </summary>
        private int _operationsPerChannel;

        /// <summary>
        /// Must be assigned before any SetInput* or Change*InputValue call, because those
        /// dereference it first; a null value fails there with NullReferenceException. The limit
        /// writes and all reads never touch it.
        /// </summary>
        public INgfcDependencyChecker DependencyChecker { get; set; }

        /// <summary>
        /// Passes the shared communication dependencies to BaseService and keeps the background
        /// parameter reader in its own field.
        /// </summary>
        public NgfcLogicService(ICommunicationController communicationController,
                                ISession session,
                                IOperationCreator operationCreator,
                                IDeviceDescriptionProvider deviceDescriptionProvider,
                                IFramesService framesService,
                                INgfcBackgroundParameterReaderService backgroundParameterReaderService)
            : base(communicationController,
                   session,
                   operationCreator,
                   deviceDescriptionProvider,
                   framesService)
        {
            // Starting with empty lists means the getters return an empty sequence rather than
            // null before the first read has arrived.
            _ngfcLogics = new List<NgfcLogic>();
            _necessaryNgfcLogics = new List<NecessaryNgfcLogic>();

            _backgroundParameterReaderService = backgroundParameterReaderService;
        }

        /// <summary>
        /// Lazy iterator: nothing runs until the caller enumerates it, and each enumeration
        /// regroups ReadAllChannelParameters afresh. Creating the cached NgfcLogic objects is
        /// therefore also deferred to enumeration time.
        /// </summary>
        public IEnumerable<NgfcLogic> GetAllNgfcLogicParameters()
        {
            // Grouping by ChannelIndex yields one group per distinct channel that has at least one
            // read parameter, in the order the channels first appear. For example, entries for
            // channels 2, 2 and 5 give two groups, keys 2 and 5.
            var channelGroups = ReadAllChannelParameters.GroupBy(x => x.ChannelIndex);

            // Only the group key is used; the grouped entries themselves are not passed on,
            // because GetNgfcLogicParameters builds the object from the channel index alone.
            foreach (var channelGroup in channelGroups)
                yield return GetNgfcLogicParameters(channelGroup.Key);
        }

        /// <summary>
        /// Returns whatever the response callback has collected so far, which is empty until the
        /// necessary-parameters read has answered.
        /// </summary>
        public IEnumerable<NecessaryNgfcLogic> GetAllNecessaryNgfcLogicParameters()
        {
            // Hands out the list object itself, not a snapshot. A caller enumerating it while a
            // response callback appends may fail, and after Clear the caller still holds the old
            // list, because Clear assigns a new one.
            return _necessaryNgfcLogics;
        }

        /// <summary>
        /// Get-or-create lookup: an existing entry for the channel is returned as is, otherwise a
        /// new NgfcLogic is built from the device description and remembered.
        /// </summary>
        public NgfcLogic GetNgfcLogicParameters(ushort channelIndex)
        {
            // FirstOrDefault returns null when no cached entry matches, which is the signal to
            // create one below.
            var ngfcLogic = _ngfcLogics.FirstOrDefault(x => x.ChannelIndex == channelIndex);
            if (ngfcLogic == null)
            {
                // Looks up the function whose Id equals the hex-string form of 0xE004, the same
                // string used by both operation builders below. First throws
                // InvalidOperationException if the device description has no such function.
                var function = DeviceDescriptionProvider.DeviceDescription.Functions.First(x => x.Id == HexUtils.ConvertToHexString(0xE004));
                // The current value of _operationsPerChannel is passed by value, so an entry
                // created before GetAllNgfcLogicParametersOperation runs keeps 0 even after the
                // count is updated later.
                ngfcLogic = new NgfcLogic(this, function, channelIndex, _operationsPerChannel);
                _ngfcLogics.Add(ngfcLogic);
            }
            return ngfcLogic;
        }

        /// <summary>
        /// Builds the read operations for one channel's logic parameters and records how many there
        /// are. The returned sequence is meant for the caller to schedule; this method does not
        /// schedule it.
        /// </summary>
        public IEnumerable<IOperationRequest> GetAllNgfcLogicParametersOperation(ushort channelIndex)
        {
            // Also sets the base-class IsChannelEnabled flag as a side effect, from whether the
            // channel description at index 4 has a function attached.
            IsChannelEnabled = DeviceDescriptionProvider.DeviceDescription.Channels[4].Function != null;
            // On a disabled channel an empty list is returned and _operationsPerChannel keeps its
            // previous value, so HasAllParameters still compares against the old count.
            if (!IsChannelEnabled)
                return new List<IOperationRequest>();
            
            var ngfcLogicParametersOperations = GetAllNeeddedParametersOperations(channelIndex, HexUtils.ConvertToHexString(0xE004));
            // Count() walks the returned sequence once to set the per-channel total.
            // HasAllParameters later treats that total as the number of entries a complete channel
            // must have.
            _operationsPerChannel = ngfcLogicParametersOperations.Count();
            return ngfcLogicParametersOperations;
        }

        /// <summary>
        /// Builds operations that read one byte per channel for the first logic parameter, and
        /// registers a callback that records each channel with its byte in _necessaryNgfcLogics.
        /// </summary>
        public IEnumerable<IOperationRequest> GetAllNecessaryNgfcLogicParametersOperation()
        {
            IsChannelEnabled = DeviceDescriptionProvider.DeviceDescription.Channels[4].Function != null;
            if (!IsChannelEnabled)
                return new List<IOperationRequest>();

            // Requests a payload of channel-and-index entries for the 0xE004 function. The
            // response parser below reads this array in steps of three bytes, using the first two
            // bytes of each step as the channel.
            var channelAndIndexesPayload = RequestUtils.GetChannelAndIndexesPayloadForParameterFL(DeviceDescriptionProvider, HexUtils.ConvertToHexString(0xE004), 0x01, 1);

            // The operation name is "Get.All." followed by the first entry of GetNeddedParameters.
            // ToList forces all operations to be built now, but the callback itself runs later,
            // once per response, and reads the _necessaryNgfcLogics field at that moment.
            return GetAllParametersOperationsForChannels(channelAndIndexesPayload, "Get.All.PID_JASLOGIC_FUNCTION_LOGIC", (part, data, channelAndIndexes) =>
            {
                // The first four bytes of each response are skipped before the per-channel values
                // begin.
                data = data.Skip(4).ToArray();
                // Walks the request array in strides of three, producing one entry per stride.
                // With a six-byte array the loop runs for index 0 and 3 and stops at 6, giving two
                // entries. The response must carry at least that many value bytes after the
                // skipped four, otherwise data[0] throws IndexOutOfRangeException.
                for (var index = 0; index < channelAndIndexes.Length - 1; index = index + 3)
                {
                    // The channel is formed from bytes index and index+1 through BigEndian.Create,
                    // and its value is the next unread response byte. Example: request
                    // {00,02,xx,00,03,xx} with values {01,00} after the header gives channel 2 →
                    // 01 and channel 3 → 00.
                    _necessaryNgfcLogics.Add(new NecessaryNgfcLogic(BigEndian.Create(channelAndIndexes[index], channelAndIndexes[index + 1]), data[0]));
                    // Drops the consumed byte so data[0] always points at the next channel's
                    // value; this copies the array once per entry.
                    data = data.Skip(1).ToArray();
                }
            }, 0x01).ToList();
        }

        /// <summary>
        /// Tells whether a channel's bulk read is complete by comparing its number of read entries
        /// with the stored per-channel operation count.
        /// </summary>
        public bool HasAllParameters(ushort channelIndex)
        {
            // The test is exact equality, not at-least. With a count of 30, a channel is complete
            // at exactly 30 entries, and extra entries make it report false again. With the count
            // still 0, any channel that has no entries reports true.
            return ReadAllChannelParameters.Count(x => x.ChannelIndex == channelIndex) == _operationsPerChannel;
        }

        /// <summary>
        /// Resets both local caches and the base-class read results so the next bulk read starts
        /// from empty state.
        /// </summary>
        public override void Clear()
        {
            // New lists are assigned instead of clearing the old ones, so objects already handed
            // out stay intact. A necessary-parameters response that arrives after Clear lands in
            // the new list, because the callback reads the field when it runs.
            _ngfcLogics = new List<NgfcLogic>();
            _necessaryNgfcLogics = new List<NecessaryNgfcLogic>();
            // The per-channel operation count is not reset here, so HasAllParameters keeps using
            // the last count computed.
            ReadAllChannelParameters.Clear();
        }

        /// <summary>
        /// Schedules a repeating read of the upper threshold for a channel; every response payload
        /// goes to responseAction.
        /// </summary>
        public void GetUpperThreshold(ushort channelIndex, Action<byte[]> responseAction)
        {
            // Every method in this class passes the same 0x14 to BeginRead or BeginWrite on the
            // session before building its operation.
            Session.BeginRead(0x14);

            // Unlike the writes, the threshold reads use fixed parameter indexes (0x02 here, 0x01
            // for the lower threshold) instead of looking them up by handle in the device
            // description.
            const byte functionParameterIndex = 0x02;
            const byte parameter = 0x06;

            // The second argument follows the payload size. The reads send one trailing byte and
            // use 0x04, while the writes send a length byte plus 1, 2 or 4 value bytes and use
            // 0x05, 0x06 or 0x08. When adding a new width, keep this argument in step.
            var requestPayload = RequestUtils.BuildRequestPayload(0x01, 0x04, channelIndex,
                functionParameterIndex, parameter);

            // Threshold reads use function property 0xE3 and attach responseAction, while status
            // reads use 0xDF and writes use 0xDA with no callback. The operation name includes the
            // channel and the parameter index, so upper and lower reads on one channel get
            // distinct names.
            var operation = Builder
                .InvokeFunctionProperty(0xE3, 0x00, requestPayload, responseAction)
                .BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.READ_THRESHOLD, channelIndex, functionParameterIndex));

            // Scheduled with Low priority and ExecutionMode.Repetitive, in contrast with the
            // one-shot medium-priority writes.
            CommunicationController.Schedule(operation, lanleLor.Base.Priority.Low, ExecutionMode.Repetitive);
        }

        /// <summary>
        /// Same as GetUpperThreshold in every respect except the fixed parameter index, so the two
        /// can be polled side by side for one channel.
        /// </summary>
        public void GetLowerThreshold(ushort channelIndex, Action<byte[]> responseAction)
        {
            Session.BeginRead(0x14);

            // Index 0x01 here against 0x02 in GetUpperThreshold is the only difference between the
            // two reads.
            const byte functionParameterIndex = 0x01;
            const byte parameter = 0x06;

            var requestPayload = RequestUtils.BuildRequestPayload(0x01, 0x04, channelIndex,
                functionParameterIndex, parameter);

            var operation = Builder
                .InvokeFunctionProperty(0xE3, 0x00, requestPayload, responseAction)
                .BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.READ_THRESHOLD, channelIndex, functionParameterIndex));

            CommunicationController.Schedule(operation, lanleLor.Base.Priority.Low, ExecutionMode.Repetitive);
        }

        /// <summary>
        /// Writes input A as a one-byte 0x01/0x00 value. It returns false without writing when
        /// DependencyChecker reports the input as disabled, and true after scheduling the write.
        /// </summary>
        public bool SetInputA(ushort channelIndex, bool inputA)
        {
            // The handle name is the enum member's ToString text, and the same string is used for
            // both the dependency check and the index lookup.
            var isEnabled = DependencyChecker.IsInputEnabled(channelIndex, NgfcLogicInputHandle.AL_JASLOGIC_LOGIC_A.ToString());
            // A rejected input returns before BeginWrite, so neither a session write nor an
            // operation is started for it.
            if (!isEnabled)
                return isEnabled;

            Session.BeginWrite(0x14);

            // Resolves the channel-specific parameter index from the device description by handle
            // name, so the index differs per device and is not hard-coded as it is for the
            // threshold reads.
            var functionParameterIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcLogicInputHandle.AL_JASLOGIC_LOGIC_A.ToString());
            byte length = 0x01;
            // A bool is encoded as one byte: true becomes 0x01 and false becomes 0x00, matching
            // the length byte 0x01 above.
            byte value = (byte)(inputA ? 0x01 : 0x00);

            // Write payloads start with 0x86 where the reads start with 0x01, then carry the size
            // byte, the channel, the parameter index, the length byte and the value bytes.
            var requestPayload = RequestUtils.BuildRequestPayload(0x86, 0x05, channelIndex,
                functionParameterIndex, length, value);

            // No response action is passed, so callers learn nothing from the device about the
            // write's outcome; the returned bool reflects only the dependency check.
            var operation = Builder
                .InvokeFunctionProperty(0xDA, 0x00, requestPayload)
                .BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.WRITE, channelIndex, functionParameterIndex));

            // Writes are one-shot operations at Medium priority, so they are not repeated the way
            // the reads are.
            CommunicationController.Schedule(operation, lanleLor.Base.Priority.Medium, ExecutionMode.Once);

            // At this point isEnabled can only be true, because the false case has already
            // returned above.
            return isEnabled;
        }

        /// <summary>
        /// Same flow as SetInputA, resolved and checked through the LOGIC_B handle instead.
        /// </summary>
        public bool SetInputB(ushort channelIndex, bool inputB)
        {
            var isEnabled = DependencyChecker.IsInputEnabled(channelIndex, NgfcLogicInputHandle.AL_JASLOGIC_LOGIC_B.ToString());
            if (!isEnabled)
                return isEnabled;

            Session.BeginWrite(0x14);

            var functionParameterIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcLogicInputHandle.AL_JASLOGIC_LOGIC_B.ToString());
            byte length = 0x01;
            byte value = (byte)(inputB ? 0x01 : 0x00);

            var requestPayload = RequestUtils.BuildRequestPayload(0x86, 0x05, channelIndex,
                functionParameterIndex, length, value);

            var operation = Builder
                .InvokeFunctionProperty(0xDA, 0x00, requestPayload)
                .BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.WRITE, channelIndex, functionParameterIndex));

            CommunicationController.Schedule(operation, lanleLor.Base.Priority.Medium, ExecutionMode.Once);
            
            return isEnabled;
        }

        /// <summary>
        /// Writes the invert flag, which is addressed through the AL_JASLOGIC_LOGIC_A_1 handle,
        /// both for the dependency check and for the index lookup.
        /// </summary>
        public bool SetInputInvert(ushort channelIndex, bool inputinvert)
        {
            var isEnabled = DependencyChecker.IsInputEnabled(channelIndex, NgfcLogicInputHandle.AL_JASLOGIC_LOGIC_A_1.ToString());
            if (!isEnabled)
                return isEnabled;

            Session.BeginWrite(0x14);

            var functionParameterIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcLogicInputHandle.AL_JASLOGIC_LOGIC_A_1.ToString());
            byte length = 0x01;
            byte value = (byte)(inputinvert ? 0x01 : 0x00);

            var requestPayload = RequestUtils.BuildRequestPayload(0x86, 0x05, channelIndex,
                functionParameterIndex, length, value);

            var operation = Builder
                .InvokeFunctionProperty(0xDA, 0x00, requestPayload)
                .BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.WRITE, channelIndex, functionParameterIndex));

            CommunicationController.Schedule(operation, lanleLor.Base.Priority.Medium, ExecutionMode.Once);
            
            return isEnabled;
        }

        /// <summary>
        /// Threshold numbers in method names run one ahead of the handle suffixes: Threshold1 uses
        /// AL_JASLOGIC_THRESHOLD, Threshold2 uses _1, and so on up to Threshold12, which uses _11.
        /// The limit handles follow the same offset. Only the input-value writes are gated by
        /// DependencyChecker.
        /// </summary>
        public bool ChangeThreshold1InputValue(ushort channelIndex, byte inputValue)
        {
            var isEnabled = DependencyChecker.IsInputEnabled(channelIndex, NgfcLogicInputHandle.AL_JASLOGIC_THRESHOLD.ToString());
            if (!isEnabled)
                return isEnabled;

            Session.BeginWrite(0x14);

            // The one-byte thresholds (1 and 2) send the byte exactly as given, with no
            // conversion.
            var functionParameterIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcLogicInputHandle.AL_JASLOGIC_THRESHOLD.ToString());
            byte length = 0x01;

            var requestPayload = RequestUtils.BuildRequestPayload(0x86, 0x05, channelIndex,
                functionParameterIndex, length, inputValue);

            var operation = Builder
                .InvokeFunctionProperty(0xDA, 0x00, requestPayload)
                .BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.WRITE, channelIndex, functionParameterIndex));

            CommunicationController.Schedule(operation, lanleLor.Base.Priority.Medium, ExecutionMode.Once);
            
            return isEnabled;
        }

        /// <summary>
        /// The limit writes return void and skip the dependency check, so they are scheduled
        /// whenever they are called.
        /// </summary>
        public void ChangeThreshold1UpperThreshold(ushort channelIndex, byte upperThreshold)
        {
            Session.BeginWrite(0x14);

            var functionParameterIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcLogicInputHandle.AL_JASLOGIC_THRESHOLD_UPPERLIMIT.ToString());
            byte length = 0x01;

            var requestPayload = RequestUtils.BuildRequestPayload(0x86, 0x05, channelIndex,
                functionParameterIndex, length, upperThreshold);

            var operation = Builder
                .InvokeFunctionProperty(0xDA, 0x00, requestPayload)
                .BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.WRITE, channelIndex, functionParameterIndex));

            CommunicationController.Schedule(operation, lanleLor.Base.Priority.Medium, ExecutionMode.Once);
        }

        /// <summary>
        /// Mirror of the upper-limit write for the LOWERLIMIT handle; the value byte is sent
        /// unchanged.
        /// </summary>
        public void ChangeThreshold1LowerThreshold(ushort channelIndex, byte lowerThreshold)
        {
            Session.BeginWrite(0x14);

            var functionParameterIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcLogicInputHandle.AL_JASLOGIC_THRESHOLD_LOWERLIMIT.ToString());
            byte length = 0x01;

            var requestPayload = RequestUtils.BuildRequestPayload(0x86, 0x05, channelIndex,
                functionParameterIndex, length, lowerThreshold);

            var operation = Builder
                .InvokeFunctionProperty(0xDA, 0x00, requestPayload)
                .BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.WRITE, channelIndex, functionParameterIndex));

            CommunicationController.Schedule(operation, lanleLor.Base.Priority.Medium, ExecutionMode.Once);
        }

        /// <summary>
        /// Second one-byte threshold, gated by the AL_JASLOGIC_THRESHOLD_1 handle.
        /// </summary>
        public bool ChangeThreshold2InputValue(ushort channelIndex, byte inputValue)
        {
            var isEnabled = DependencyChecker.IsInputEnabled(channelIndex, NgfcLogicInputHandle.AL_JASLOGIC_THRESHOLD_1.ToString());
            if (!isEnabled)
                return isEnabled;

            Session.BeginWrite(0x14);

            var functionParameterIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcLogicInputHandle.AL_JASLOGIC_THRESHOLD_1.ToString());
            byte length = 0x01;

            var requestPayload = RequestUtils.BuildRequestPayload(0x86, 0x05, channelIndex,
                functionParameterIndex, length, inputValue);

            var operation = Builder
                .InvokeFunctionProperty(0xDA, 0x00, requestPayload)
                .BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.WRITE, channelIndex, functionParameterIndex));

            CommunicationController.Schedule(operation, lanleLor.Base.Priority.Medium, ExecutionMode.Once);
            
            return isEnabled;
        }

        /// <summary>
        /// One-byte upper limit for threshold 2 (the _1 handle), written without a dependency
        /// check.
        /// </summary>
        public void ChangeThreshold2UpperThreshold(ushort channelIndex, byte upperThreshold)
        {
            Session.BeginWrite(0x14);

            var functionParameterIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcLogicInputHandle.AL_JASLOGIC_THRESHOLD_UPPERLIMIT_1.ToString());
            byte length = 0x01;

            var requestPayload = RequestUtils.BuildRequestPayload(0x86, 0x05, channelIndex,
                functionParameterIndex, length, upperThreshold);

            var operation = Builder
                .InvokeFunctionProperty(0xDA, 0x00, requestPayload)
                .BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.WRITE, channelIndex, functionParameterIndex));

            CommunicationController.Schedule(operation, lanleLor.Base.Priority.Medium, ExecutionMode.Once);
        }

        /// <summary>
        /// One-byte lower limit for threshold 2 (the _1 handle), written without a dependency
        /// check.
        /// </summary>
        public void ChangeThreshold2LowerThreshold(ushort channelIndex, byte lowerThreshold)
        {
            Session.BeginWrite(0x14);

            var functionParameterIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcLogicInputHandle.AL_JASLOGIC_THRESHOLD_LOWERLIMIT_1.ToString());
            byte length = 0x01;

            var requestPayload = RequestUtils.BuildRequestPayload(0x86, 0x05, channelIndex,
                functionParameterIndex, length, lowerThreshold);

            var operation = Builder
                .InvokeFunctionProperty(0xDA, 0x00, requestPayload)
                .BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.WRITE, channelIndex, functionParameterIndex));

            CommunicationController.Schedule(operation, lanleLor.Base.Priority.Medium, ExecutionMode.Once);
        }

        /// <summary>
        /// Threshold 3 takes a ushort and sends it as two bytes, with size 0x06 and length 0x02.
        /// </summary>
        public bool ChangeThreshold3InputValue(ushort channelIndex, ushort inputValue)
        {
            var isEnabled = DependencyChecker.IsInputEnabled(channelIndex, NgfcLogicInputHandle.AL_JASLOGIC_THRESHOLD_2.ToString());
            if (!isEnabled)
                return isEnabled;

            Session.BeginWrite(0x14);

            var functionParameterIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcLogicInputHandle.AL_JASLOGIC_THRESHOLD_2.ToString());
            byte length = 0x02;

            // The two bytes are sent in the order RequestUtils.GetBytes returns them, so the byte
            // order on the wire is set by that helper and not here.
            var functionParameterValue = RequestUtils.GetBytes(inputValue);

            var requestPayload = RequestUtils.BuildRequestPayload(0x86, 0x06, channelIndex,
                functionParameterIndex, length, functionParameterValue[0], functionParameterValue[1]);

            var operation = Builder
                .InvokeFunctionProperty(0xDA, 0x00, requestPayload)
                .BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.WRITE, channelIndex, functionParameterIndex));

            CommunicationController.Schedule(operation, lanleLor.Base.Priority.Medium, ExecutionMode.Once);
            
            return isEnabled;
        }

        /// <summary>
        /// Two-byte upper limit for threshold 3, encoded the same way as its input value.
        /// </summary>
        public void ChangeThreshold3UpperThreshold(ushort channelIndex, ushort upperThreshold)
        {
            Session.BeginWrite(0x14);

            var functionParameterIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcLogicInputHandle.AL_JASLOGIC_THRESHOLD_UPPERLIMIT_2.ToString());
            byte length = 0x02;

            var functionParameterValue = RequestUtils.GetBytes(upperThreshold);

            var requestPayload = RequestUtils.BuildRequestPayload(0x86, 0x06, channelIndex,
                functionParameterIndex, length, functionParameterValue[0], functionParameterValue[1]);

            var operation = Builder
                .InvokeFunctionProperty(0xDA, 0x00, requestPayload)
                .BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.WRITE, channelIndex, functionParameterIndex));

            CommunicationController.Schedule(operation, lanleLor.Base.Priority.Medium, ExecutionMode.Once);
        }

        /// <summary>
        /// Two-byte lower limit for threshold 3, encoded the same way as its input value.
        /// </summary>
        public void ChangeThreshold3LowerThreshold(ushort channelIndex, ushort lowerThreshold)
        {
            Session.BeginWrite(0x14);

            var functionParameterIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcLogicInputHandle.AL_JASLOGIC_THRESHOLD_LOWERLIMIT_2.ToString());
            byte length = 0x02;

            var functionParameterValue = RequestUtils.GetBytes(lowerThreshold);

            var requestPayload = RequestUtils.BuildRequestPayload(0x86, 0x06, channelIndex,
                functionParameterIndex, length, functionParameterValue[0], functionParameterValue[1]);

            var operation = Builder
                .InvokeFunctionProperty(0xDA, 0x00, requestPayload)
                .BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.WRITE, channelIndex, functionParameterIndex));

            CommunicationController.Schedule(operation, lanleLor.Base.Priority.Medium, ExecutionMode.Once);
        }

        /// <summary>
        /// Threshold 4 accepts bytes already encoded by the caller, so the caller alone decides
        /// their order.
        /// </summary>
        public bool ChangeThreshold4InputValue(ushort channelIndex, byte[] inputValueBytes)
        {
            var isEnabled = DependencyChecker.IsInputEnabled(channelIndex, NgfcLogicInputHandle.AL_JASLOGIC_THRESHOLD_3.ToString());
            if (!isEnabled)
                return isEnabled;

            Session.BeginWrite(0x14);

            var functionParameterIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcLogicInputHandle.AL_JASLOGIC_THRESHOLD_3.ToString());
            byte length = 0x02;

            // Only inputValueBytes[0] and [1] are sent. A shorter array throws
            // IndexOutOfRangeException, and any bytes past the second are ignored.
            var requestPayload = RequestUtils.BuildRequestPayload(0x86, 0x06, channelIndex,
                functionParameterIndex, length, inputValueBytes[0], inputValueBytes[1]);

            var operation = Builder
                .InvokeFunctionProperty(0xDA, 0x00, requestPayload)
                .BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.WRITE, channelIndex, functionParameterIndex));

            CommunicationController.Schedule(operation, lanleLor.Base.Priority.Medium, ExecutionMode.Once);
            
            return isEnabled;
        }

        /// <summary>
        /// Same pre-encoded two-byte contract as ChangeThreshold4InputValue: the array must hold at
        /// least two bytes.
        /// </summary>
        public void ChangeThreshold4UpperThreshold(ushort channelIndex, byte[] upperThresholdBytes)
        {
            Session.BeginWrite(0x14);

            var functionParameterIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcLogicInputHandle.AL_JASLOGIC_THRESHOLD_UPPERLIMIT_3.ToString());
            byte length = 0x02;

            var requestPayload = RequestUtils.BuildRequestPayload(0x86, 0x06, channelIndex,
                functionParameterIndex, length, upperThresholdBytes[0], upperThresholdBytes[1]);

            var operation = Builder
                .InvokeFunctionProperty(0xDA, 0x00, requestPayload)
                .BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.WRITE, channelIndex, functionParameterIndex));

            CommunicationController.Schedule(operation, lanleLor.Base.Priority.Medium, ExecutionMode.Once);
        }

        /// <summary>
        /// Same pre-encoded two-byte contract; the lower-limit handle is _3.
        /// </summary>
        public void ChangeThreshold4LowerThreshold(ushort channelIndex, byte[] lowerThresholdBytes)
        {
            Session.BeginWrite(0x14);

            var functionParameterIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcLogicInputHandle.AL_JASLOGIC_THRESHOLD_LOWERLIMIT_3.ToString());
            byte length = 0x02;

            var requestPayload = RequestUtils.BuildRequestPayload(0x86, 0x06, channelIndex,
                functionParameterIndex, length, lowerThresholdBytes[0], lowerThresholdBytes[1]);

            var operation = Builder
                .InvokeFunctionProperty(0xDA, 0x00, requestPayload)
                .BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.WRITE, channelIndex, functionParameterIndex));

            CommunicationController.Schedule(operation, lanleLor.Base.Priority.Medium, ExecutionMode.Once);
        }

        /// <summary>
        /// Thresholds 5, 6, 7 and 10 take an int, run it through
        /// ExponentValueUtils.CalculateUShortExponentValue, and send the result as two bytes.
        /// </summary>
        public bool ChangeThreshold5InputValue(ushort channelIndex, int inputValue)
        {
            var isEnabled = DependencyChecker.IsInputEnabled(channelIndex, NgfcLogicInputHandle.AL_JASLOGIC_THRESHOLD_4.ToString());
            if (!isEnabled)
                return isEnabled;

            Session.BeginWrite(0x14);

            // The parameter is overwritten with the converted value, so everything after this line
            // sees the converted form, not the caller's number.
            inputValue = ExponentValueUtils.CalculateUShortExponentValue(inputValue);

            var functionParameterIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcLogicInputHandle.AL_JASLOGIC_THRESHOLD_4.ToString());
            byte length = 0x02;

            // The (ushort) cast keeps the low 16 bits of the converted value under C#'s default
            // unchecked arithmetic, so a result above 65535 wraps instead of failing.
            var functionParameterValue = RequestUtils.GetBytes((ushort)inputValue);

            var requestPayload = RequestUtils.BuildRequestPayload(0x86, 0x06, channelIndex,
                functionParameterIndex, length, functionParameterValue[0], functionParameterValue[1]);

            var operation = Builder
                .InvokeFunctionProperty(0xDA, 0x00, requestPayload)
                .BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.WRITE, channelIndex, functionParameterIndex));

            CommunicationController.Schedule(operation, lanleLor.Base.Priority.Medium, ExecutionMode.Once);
            
            return isEnabled;
        }

        /// <summary>
        /// Upper limit for threshold 5, converted with CalculateUShortExponentValue before
        /// encoding, like its input value.
        /// </summary>
        public void ChangeThreshold5UpperThreshold(ushort channelIndex, int upperThreshold)
        {
            Session.BeginWrite(0x14);

            upperThreshold = ExponentValueUtils.CalculateUShortExponentValue(upperThreshold);

            var functionParameterIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcLogicInputHandle.AL_JASLOGIC_THRESHOLD_UPPERLIMIT_4.ToString());
            byte length = 0x02;

            var functionParameterValue = RequestUtils.GetBytes((ushort)upperThreshold);

            var requestPayload = RequestUtils.BuildRequestPayload(0x86, 0x06, channelIndex,
                functionParameterIndex, length, functionParameterValue[0], functionParameterValue[1]);

            var operation = Builder
                .InvokeFunctionProperty(0xDA, 0x00, requestPayload)
                .BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.WRITE, channelIndex, functionParameterIndex));

            CommunicationController.Schedule(operation, lanleLor.Base.Priority.Medium, ExecutionMode.Once);
        }

        /// <summary>
        /// Lower limit for threshold 5, with the same conversion and two-byte encoding.
        /// </summary>
        public void ChangeThreshold5LowerThreshold(ushort channelIndex, int lowerThreshold)
        {
            Session.BeginWrite(0x14);

            lowerThreshold = ExponentValueUtils.CalculateUShortExponentValue(lowerThreshold);

            var functionParameterIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcLogicInputHandle.AL_JASLOGIC_THRESHOLD_LOWERLIMIT_4.ToString());
            byte length = 0x02;

            var functionParameterValue = RequestUtils.GetBytes((ushort)lowerThreshold);

            var requestPayload = RequestUtils.BuildRequestPayload(0x86, 0x06, channelIndex,
                functionParameterIndex, length, functionParameterValue[0], functionParameterValue[1]);

            var operation = Builder
                .InvokeFunctionProperty(0xDA, 0x00, requestPayload)
                .BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.WRITE, channelIndex, functionParameterIndex));

            CommunicationController.Schedule(operation, lanleLor.Base.Priority.Medium, ExecutionMode.Once);
        }

        /// <summary>
        /// Threshold 6 input; same conversion as threshold 5, checked against the _5 handle.
        /// </summary>
        public bool ChangeThreshold6InputValue(ushort channelIndex, int inputValue)
        {
            var isEnabled = DependencyChecker.IsInputEnabled(channelIndex, NgfcLogicInputHandle.AL_JASLOGIC_THRESHOLD_5.ToString());
            if (!isEnabled)
                return isEnabled;

            Session.BeginWrite(0x14);

            inputValue = ExponentValueUtils.CalculateUShortExponentValue(inputValue);

            var functionParameterIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcLogicInputHandle.AL_JASLOGIC_THRESHOLD_5.ToString());
            byte length = 0x02;

            var functionParameterValue = RequestUtils.GetBytes((ushort)inputValue);

            var requestPayload = RequestUtils.BuildRequestPayload(0x86, 0x06, channelIndex,
                functionParameterIndex, length, functionParameterValue[0], functionParameterValue[1]);

            var operation = Builder
                .InvokeFunctionProperty(0xDA, 0x00, requestPayload)
                .BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.WRITE, channelIndex, functionParameterIndex));

            CommunicationController.Schedule(operation, lanleLor.Base.Priority.Medium, ExecutionMode.Once);
            
            return isEnabled;
        }

        /// <summary>
        /// Upper limit of threshold 6 with the same int conversion.
        /// </summary>
        public void ChangeThreshold6UpperThreshold(ushort channelIndex, int upperThreshold)
        {
            Session.BeginWrite(0x14);

            upperThreshold = ExponentValueUtils.CalculateUShortExponentValue(upperThreshold);

            var functionParameterIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcLogicInputHandle.AL_JASLOGIC_THRESHOLD_UPPERLIMIT_5.ToString());
            byte length = 0x02;

            var functionParameterValue = RequestUtils.GetBytes((ushort)upperThreshold);

            var requestPayload = RequestUtils.BuildRequestPayload(0x86, 0x06, channelIndex,
                functionParameterIndex, length, functionParameterValue[0], functionParameterValue[1]);

            var operation = Builder
                .InvokeFunctionProperty(0xDA, 0x00, requestPayload)
                .BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.WRITE, channelIndex, functionParameterIndex));

            CommunicationController.Schedule(operation, lanleLor.Base.Priority.Medium, ExecutionMode.Once);
        }

        /// <summary>
        /// Lower limit of threshold 6 with the same int conversion.
        /// </summary>
        public void ChangeThreshold6LowerThreshold(ushort channelIndex, int lowerThreshold)
        {
            Session.BeginWrite(0x14);

            lowerThreshold = ExponentValueUtils.CalculateUShortExponentValue(lowerThreshold);

            var functionParameterIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcLogicInputHandle.AL_JASLOGIC_THRESHOLD_LOWERLIMIT_5.ToString());
            byte length = 0x02;

            var functionParameterValue = RequestUtils.GetBytes((ushort)lowerThreshold);

            var requestPayload = RequestUtils.BuildRequestPayload(0x86, 0x06, channelIndex,
                functionParameterIndex, length, functionParameterValue[0], functionParameterValue[1]);

            var operation = Builder
                .InvokeFunctionProperty(0xDA, 0x00, requestPayload)
                .BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.WRITE, channelIndex, functionParameterIndex));

            CommunicationController.Schedule(operation, lanleLor.Base.Priority.Medium, ExecutionMode.Once);
        }

        /// <summary>
        /// Threshold 7 input; same conversion path, checked against the _6 handle.
        /// </summary>
        public bool ChangeThreshold7InputValue(ushort channelIndex, int inputValue)
        {
            var isEnabled = DependencyChecker.IsInputEnabled(channelIndex, NgfcLogicInputHandle.AL_JASLOGIC_THRESHOLD_6.ToString());
            if (!isEnabled)
                return isEnabled;

            Session.BeginWrite(0x14);

            inputValue = ExponentValueUtils.CalculateUShortExponentValue(inputValue);

            var functionParameterIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcLogicInputHandle.AL_JASLOGIC_THRESHOLD_6.ToString());
            byte length = 0x02;

            var functionParameterValue = RequestUtils.GetBytes((ushort)inputValue);

            var requestPayload = RequestUtils.BuildRequestPayload(0x86, 0x06, channelIndex,
                functionParameterIndex, length, functionParameterValue[0], functionParameterValue[1]);

            var operation = Builder
                .InvokeFunctionProperty(0xDA, 0x00, requestPayload)
                .BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.WRITE, channelIndex, functionParameterIndex));

            CommunicationController.Schedule(operation, lanleLor.Base.Priority.Medium, ExecutionMode.Once);
            
            return isEnabled;
        }

        /// <summary>
        /// Upper limit of threshold 7, converted and sent as two bytes.
        /// </summary>
        public void ChangeThreshold7UpperThreshold(ushort channelIndex, int upperThreshold)
        {
            Session.BeginWrite(0x14);

            upperThreshold = ExponentValueUtils.CalculateUShortExponentValue(upperThreshold);

            var functionParameterIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcLogicInputHandle.AL_JASLOGIC_THRESHOLD_UPPERLIMIT_6.ToString());
            byte length = 0x02;

            var functionParameterValue = RequestUtils.GetBytes((ushort)upperThreshold);

            var requestPayload = RequestUtils.BuildRequestPayload(0x86, 0x06, channelIndex,
                functionParameterIndex, length, functionParameterValue[0], functionParameterValue[1]);

            var operation = Builder
                .InvokeFunctionProperty(0xDA, 0x00, requestPayload)
                .BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.WRITE, channelIndex, functionParameterIndex));

            CommunicationController.Schedule(operation, lanleLor.Base.Priority.Medium, ExecutionMode.Once);
        }

        /// <summary>
        /// Lower limit of threshold 7, converted and sent as two bytes.
        /// </summary>
        public void ChangeThreshold7LowerThreshold(ushort channelIndex, int lowerThreshold)
        {
            Session.BeginWrite(0x14);

            lowerThreshold = ExponentValueUtils.CalculateUShortExponentValue(lowerThreshold);

            var functionParameterIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcLogicInputHandle.AL_JASLOGIC_THRESHOLD_LOWERLIMIT_6.ToString());
            byte length = 0x02;

            var functionParameterValue = RequestUtils.GetBytes((ushort)lowerThreshold);

            var requestPayload = RequestUtils.BuildRequestPayload(0x86, 0x06, channelIndex,
                functionParameterIndex, length, functionParameterValue[0], functionParameterValue[1]);

            var operation = Builder
                .InvokeFunctionProperty(0xDA, 0x00, requestPayload)
                .BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.WRITE, channelIndex, functionParameterIndex));

            CommunicationController.Schedule(operation, lanleLor.Base.Priority.Medium, ExecutionMode.Once);
        }

        /// <summary>
        /// Thresholds 8 and 9 take a float and send its four IEEE 754 bytes, with length 0x04 and
        /// size 0x08.
        /// </summary>
        public bool ChangeThreshold8InputValue(ushort channelIndex, float inputValue)
        {
            var isEnabled = DependencyChecker.IsInputEnabled(channelIndex, NgfcLogicInputHandle.AL_JASLOGIC_THRESHOLD_7.ToString());
            if (!isEnabled)
                return isEnabled;

            Session.BeginWrite(0x14);

            var functionParameterIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcLogicInputHandle.AL_JASLOGIC_THRESHOLD_7.ToString());
            byte length = 0x04;

            // BitConverter.GetBytes returns the float's bytes in the host's native byte order.
            var functionParameterValue = BitConverter.GetBytes(inputValue);

            // The bytes are sent reversed. On a little-endian host, 1.0f gives {00,00,80,3F} from
            // BitConverter, and the payload carries 3F,80,00,00, most-significant byte first.
            var requestPayload = RequestUtils.BuildRequestPayload(0x86, 0x08, channelIndex,
                functionParameterIndex, length, functionParameterValue[3], functionParameterValue[2], functionParameterValue[1], functionParameterValue[0]);

            var operation = Builder
                .InvokeFunctionProperty(0xDA, 0x00, requestPayload)
                .BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.WRITE, channelIndex, functionParameterIndex));

            CommunicationController.Schedule(operation, lanleLor.Base.Priority.Medium, ExecutionMode.Once);
            
            return isEnabled;
        }

        /// <summary>
        /// Float upper limit for threshold 8, reversed byte order as in its input value.
        /// </summary>
        public void ChangeThreshold8UpperThreshold(ushort channelIndex, float upperThreshold)
        {
            Session.BeginWrite(0x14);

            var functionParameterIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcLogicInputHandle.AL_JASLOGIC_THRESHOLD_UPPERLIMIT_7.ToString());
            byte length = 0x04;

            var functionParameterValue = BitConverter.GetBytes(upperThreshold);

            var requestPayload = RequestUtils.BuildRequestPayload(0x86, 0x08, channelIndex,
                functionParameterIndex, length, functionParameterValue[3], functionParameterValue[2], functionParameterValue[1], functionParameterValue[0]);

            var operation = Builder
                .InvokeFunctionProperty(0xDA, 0x00, requestPayload)
                .BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.WRITE, channelIndex, functionParameterIndex));

            CommunicationController.Schedule(operation, lanleLor.Base.Priority.Medium, ExecutionMode.Once);
        }

        /// <summary>
        /// Float lower limit for threshold 8, reversed byte order as in its input value.
        /// </summary>
        public void ChangeThreshold8LowerThreshold(ushort channelIndex, float lowerThreshold)
        {
            Session.BeginWrite(0x14);

            var functionParameterIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcLogicInputHandle.AL_JASLOGIC_THRESHOLD_LOWERLIMIT_7.ToString());
            byte length = 0x04;

            var functionParameterValue = BitConverter.GetBytes(lowerThreshold);

            var requestPayload = RequestUtils.BuildRequestPayload(0x86, 0x08, channelIndex,
                functionParameterIndex, length, functionParameterValue[3], functionParameterValue[2], functionParameterValue[1], functionParameterValue[0]);

            var operation = Builder
                .InvokeFunctionProperty(0xDA, 0x00, requestPayload)
                .BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.WRITE, channelIndex, functionParameterIndex));

            CommunicationController.Schedule(operation, lanleLor.Base.Priority.Medium, ExecutionMode.Once);
        }

        /// <summary>
        /// Threshold 9 input, a float handled like threshold 8 and checked against the _8 handle.
        /// </summary>
        public bool ChangeThreshold9InputValue(ushort channelIndex, float inputValue)
        {
            var isEnabled = DependencyChecker.IsInputEnabled(channelIndex, NgfcLogicInputHandle.AL_JASLOGIC_THRESHOLD_8.ToString());
            if (!isEnabled)
                return isEnabled;

            Session.BeginWrite(0x14);

            var functionParameterIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcLogicInputHandle.AL_JASLOGIC_THRESHOLD_8.ToString());
            byte length = 0x04;

            var functionParameterValue = BitConverter.GetBytes(inputValue);

            var requestPayload = RequestUtils.BuildRequestPayload(0x86, 0x08, channelIndex,
                functionParameterIndex, length, functionParameterValue[3], functionParameterValue[2], functionParameterValue[1], functionParameterValue[0]);

            var operation = Builder
                .InvokeFunctionProperty(0xDA, 0x00, requestPayload)
                .BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.WRITE, channelIndex, functionParameterIndex));

            CommunicationController.Schedule(operation, lanleLor.Base.Priority.Medium, ExecutionMode.Once);
            
            return isEnabled;
        }

        /// <summary>
        /// Float upper limit for threshold 9, reversed byte order.
        /// </summary>
        public void ChangeThreshold9UpperThreshold(ushort channelIndex, float upperThreshold)
        {
            Session.BeginWrite(0x14);

            var functionParameterIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcLogicInputHandle.AL_JASLOGIC_THRESHOLD_UPPERLIMIT_8.ToString());
            byte length = 0x04;

            var functionParameterValue = BitConverter.GetBytes(upperThreshold);

            var requestPayload = RequestUtils.BuildRequestPayload(0x86, 0x08, channelIndex,
                functionParameterIndex, length, functionParameterValue[3], functionParameterValue[2], functionParameterValue[1], functionParameterValue[0]);

            var operation = Builder
                .InvokeFunctionProperty(0xDA, 0x00, requestPayload)
                .BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.WRITE, channelIndex, functionParameterIndex));

            CommunicationController.Schedule(operation, lanleLor.Base.Priority.Medium, ExecutionMode.Once);
        }

        /// <summary>
        /// Float lower limit for threshold 9, reversed byte order.
        /// </summary>
        public void ChangeThreshold9LowerThreshold(ushort channelIndex, float lowerThreshold)
        {
            Session.BeginWrite(0x14);

            var functionParameterIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcLogicInputHandle.AL_JASLOGIC_THRESHOLD_LOWERLIMIT_8.ToString());
            byte length = 0x04;

            var functionParameterValue = BitConverter.GetBytes(lowerThreshold);

            var requestPayload = RequestUtils.BuildRequestPayload(0x86, 0x08, channelIndex,
                functionParameterIndex, length, functionParameterValue[3], functionParameterValue[2], functionParameterValue[1], functionParameterValue[0]);

            var operation = Builder
                .InvokeFunctionProperty(0xDA, 0x00, requestPayload)
                .BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.WRITE, channelIndex, functionParameterIndex));

            CommunicationController.Schedule(operation, lanleLor.Base.Priority.Medium, ExecutionMode.Once);
        }

        /// <summary>
        /// Threshold 10 returns to the int path used by thresholds 5 to 7, gated by the _9 handle.
        /// </summary>
        public bool ChangeThreshold10InputValue(ushort channelIndex, int inputValue)
        {
            var isEnabled = DependencyChecker.IsInputEnabled(channelIndex, NgfcLogicInputHandle.AL_JASLOGIC_THRESHOLD_9.ToString());
            if (!isEnabled)
                return isEnabled;

            Session.BeginWrite(0x14);

            inputValue = ExponentValueUtils.CalculateUShortExponentValue(inputValue);

            var functionParameterIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcLogicInputHandle.AL_JASLOGIC_THRESHOLD_9.ToString());
            byte length = 0x02;

            var functionParameterValue = RequestUtils.GetBytes((ushort)inputValue);

            var requestPayload = RequestUtils.BuildRequestPayload(0x86, 0x06, channelIndex,
                functionParameterIndex, length, functionParameterValue[0], functionParameterValue[1]);

            var operation = Builder
                .InvokeFunctionProperty(0xDA, 0x00, requestPayload)
                .BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.WRITE, channelIndex, functionParameterIndex));

            CommunicationController.Schedule(operation, lanleLor.Base.Priority.Medium, ExecutionMode.Once);
            
            return isEnabled;
        }

        /// <summary>
        /// Upper limit of threshold 10, converted with CalculateUShortExponentValue and cast to
        /// ushort.
        /// </summary>
        public void ChangeThreshold10UpperThreshold(ushort channelIndex, int upperThreshold)
        {
            Session.BeginWrite(0x14);

            upperThreshold = ExponentValueUtils.CalculateUShortExponentValue(upperThreshold);

            var functionParameterIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcLogicInputHandle.AL_JASLOGIC_THRESHOLD_UPPERLIMIT_9.ToString());
            byte length = 0x02;

            var functionParameterValue = RequestUtils.GetBytes((ushort)upperThreshold);

            var requestPayload = RequestUtils.BuildRequestPayload(0x86, 0x06, channelIndex,
                functionParameterIndex, length, functionParameterValue[0], functionParameterValue[1]);

            var operation = Builder
                .InvokeFunctionProperty(0xDA, 0x00, requestPayload)
                .BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.WRITE, channelIndex, functionParameterIndex));

            CommunicationController.Schedule(operation, lanleLor.Base.Priority.Medium, ExecutionMode.Once);
        }

        /// <summary>
        /// Lower limit of threshold 10, converted with CalculateUShortExponentValue and cast to
        /// ushort.
        /// </summary>
        public void ChangeThreshold10LowerThreshold(ushort channelIndex, int lowerThreshold)
        {
            Session.BeginWrite(0x14);

            lowerThreshold = ExponentValueUtils.CalculateUShortExponentValue(lowerThreshold);

            var functionParameterIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcLogicInputHandle.AL_JASLOGIC_THRESHOLD_LOWERLIMIT_9.ToString());
            byte length = 0x02;

            var functionParameterValue = RequestUtils.GetBytes((ushort)lowerThreshold);

            var requestPayload = RequestUtils.BuildRequestPayload(0x86, 0x06, channelIndex,
                functionParameterIndex, length, functionParameterValue[0], functionParameterValue[1]);

            var operation = Builder
                .InvokeFunctionProperty(0xDA, 0x00, requestPayload)
                .BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.WRITE, channelIndex, functionParameterIndex));

            CommunicationController.Schedule(operation, lanleLor.Base.Priority.Medium, ExecutionMode.Once);
        }

        /// <summary>
        /// Thresholds 11 and 12 take a uint and send four bytes; unlike the float path, no reversal
        /// happens here.
        /// </summary>
        public bool ChangeThreshold11InputValue(ushort channelIndex, uint inputValue)
        {
            var isEnabled = DependencyChecker.IsInputEnabled(channelIndex, NgfcLogicInputHandle.AL_JASLOGIC_THRESHOLD_10.ToString());
            if (!isEnabled)
                return isEnabled;

            Session.BeginWrite(0x14);

            var functionParameterIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcLogicInputHandle.AL_JASLOGIC_THRESHOLD_10.ToString());
            byte length = 0x04;

            var functionParameterValue = RequestUtils.GetBytes(inputValue);

            // The bytes go out in the exact order RequestUtils.GetBytes(uint) produces, so the
            // wire order depends on that helper, not on BitConverter.
            var requestPayload = RequestUtils.BuildRequestPayload(0x86, 0x08, channelIndex,
                functionParameterIndex, length, functionParameterValue[0], functionParameterValue[1], functionParameterValue[2], functionParameterValue[3]);

            var operation = Builder
                .InvokeFunctionProperty(0xDA, 0x00, requestPayload)
                .BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.WRITE, channelIndex, functionParameterIndex));

            CommunicationController.Schedule(operation, lanleLor.Base.Priority.Medium, ExecutionMode.Once);
            
            return isEnabled;
        }

        /// <summary>
        /// Four-byte uint upper limit for threshold 11, sent in GetBytes order.
        /// </summary>
        public void ChangeThreshold11UpperThreshold(ushort channelIndex, uint upperThreshold)
        {
            Session.BeginWrite(0x14);

            var functionParameterIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcLogicInputHandle.AL_JASLOGIC_THRESHOLD_UPPERLIMIT_10.ToString());
            byte length = 0x04;

            var functionParameterValue = RequestUtils.GetBytes(upperThreshold);

            var requestPayload = RequestUtils.BuildRequestPayload(0x86, 0x08, channelIndex,
                functionParameterIndex, length, functionParameterValue[0], functionParameterValue[1], functionParameterValue[2], functionParameterValue[3]);

            var operation = Builder
                .InvokeFunctionProperty(0xDA, 0x00, requestPayload)
                .BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.WRITE, channelIndex, functionParameterIndex));

            CommunicationController.Schedule(operation, lanleLor.Base.Priority.Medium, ExecutionMode.Once);
        }

        /// <summary>
        /// Four-byte uint lower limit for threshold 11, sent in GetBytes order.
        /// </summary>
        public void ChangeThreshold11LowerThreshold(ushort channelIndex, uint lowerThreshold)
        {
            Session.BeginWrite(0x14);

            var functionParameterIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcLogicInputHandle.AL_JASLOGIC_THRESHOLD_LOWERLIMIT_10.ToString());
            byte length = 0x04;

            var functionParameterValue = RequestUtils.GetBytes(lowerThreshold);

            var requestPayload = RequestUtils.BuildRequestPayload(0x86, 0x08, channelIndex,
                functionParameterIndex, length, functionParameterValue[0], functionParameterValue[1], functionParameterValue[2], functionParameterValue[3]);

            var operation = Builder
                .InvokeFunctionProperty(0xDA, 0x00, requestPayload)
                .BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.WRITE, channelIndex, functionParameterIndex));

            CommunicationController.Schedule(operation, lanleLor.Base.Priority.Medium, ExecutionMode.Once);
        }

        /// <summary>
        /// Threshold 12 input, encoded like threshold 11 and checked against the _11 handle.
        /// </summary>
        public bool ChangeThreshold12InputValue(ushort channelIndex, uint inputValue)
        {
            var isEnabled = DependencyChecker.IsInputEnabled(channelIndex, NgfcLogicInputHandle.AL_JASLOGIC_THRESHOLD_11.ToString());
            if (!isEnabled)
                return isEnabled;

            Session.BeginWrite(0x14);

            var functionParameterIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcLogicInputHandle.AL_JASLOGIC_THRESHOLD_11.ToString());
            byte length = 0x04;

            var functionParameterValue = RequestUtils.GetBytes(inputValue);

            var requestPayload = RequestUtils.BuildRequestPayload(0x86, 0x08, channelIndex,
                functionParameterIndex, length, functionParameterValue[0], functionParameterValue[1], functionParameterValue[2], functionParameterValue[3]);

            var operation = Builder
                .InvokeFunctionProperty(0xDA, 0x00, requestPayload)
                .BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.WRITE, channelIndex, functionParameterIndex));

            CommunicationController.Schedule(operation, lanleLor.Base.Priority.Medium, ExecutionMode.Once);
            
            return isEnabled;
        }

        /// <summary>
        /// Four-byte uint upper limit for threshold 12, sent in GetBytes order.
        /// </summary>
        public void ChangeThreshold12UpperThreshold(ushort channelIndex, uint upperThreshold)
        {
            Session.BeginWrite(0x14);

            var functionParameterIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcLogicInputHandle.AL_JASLOGIC_THRESHOLD_UPPERLIMIT_11.ToString());
            byte length = 0x04;

            var functionParameterValue = RequestUtils.GetBytes(upperThreshold);

            var requestPayload = RequestUtils.BuildRequestPayload(0x86, 0x08, channelIndex,
                functionParameterIndex, length, functionParameterValue[0], functionParameterValue[1], functionParameterValue[2], functionParameterValue[3]);

            var operation = Builder
                .InvokeFunctionProperty(0xDA, 0x00, requestPayload)
                .BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.WRITE, channelIndex, functionParameterIndex));

            CommunicationController.Schedule(operation, lanleLor.Base.Priority.Medium, ExecutionMode.Once);
        }

        /// <summary>
        /// Four-byte uint lower limit for threshold 12, sent in GetBytes order.
        /// </summary>
        public void ChangeThreshold12LowerThreshold(ushort channelIndex, uint lowerThreshold)
        {
            Session.BeginWrite(0x14);

            var functionParameterIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcLogicInputHandle.AL_JASLOGIC_THRESHOLD_LOWERLIMIT_11.ToString());
            byte length = 0x04;

            var functionParameterValue = RequestUtils.GetBytes(lowerThreshold);

            var requestPayload = RequestUtils.BuildRequestPayload(0x86, 0x08, channelIndex,
                functionParameterIndex, length, functionParameterValue[0], functionParameterValue[1], functionParameterValue[2], functionParameterValue[3]);

            var operation = Builder
                .InvokeFunctionProperty(0xDA, 0x00, requestPayload)
                .BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.WRITE, channelIndex, functionParameterIndex));

            CommunicationController.Schedule(operation, lanleLor.Base.Priority.Medium, ExecutionMode.Once);
        }

        /// <summary>
        /// Polls the logic status output of a channel; each response payload is passed to
        /// responseAction.
        /// </summary>
        public void GetLogicStatus(ushort channelIndex, Action<byte[]> responseAction)
        {
            Session.BeginRead(0x14);

            // Status reads resolve their index through the output handles with
            // GetOutputIndexFromChannel, while the writes use the input handles.
            var functionParameterIndex = RequestUtils.GetOutputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcLogicOutputHandle.AL_JASLOGIC_STATUS_LOGIC.ToString());
            // Status reads request parameter 0x03, whereas the threshold reads request 0x06.
            const byte parameter = 0x03;

            var requestPayload = RequestUtils.BuildRequestPayload(0x01, 0x04, channelIndex,
                functionParameterIndex, parameter);

            // Function property 0xDF is used for all three status reads, and the operation name
            // uses Command.READ rather than READ_THRESHOLD.
            var operation = Builder
                .InvokeFunctionProperty(0xDF, 0x00, requestPayload, responseAction)
                .BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.READ, channelIndex, functionParameterIndex));

            // Repetitive and low priority, like the threshold reads.
            CommunicationController.Schedule(operation, lanleLor.Base.Priority.Low, ExecutionMode.Repetitive);
        }

        /// <summary>
        /// Same as GetLogicStatus, resolved through the STATUS_LOGIC_1 output handle.
        /// </summary>
        public void GetLogicInvertStatus(ushort channelIndex, Action<byte[]> responseAction)
        {
            Session.BeginRead(0x14);

            var functionParameterIndex = RequestUtils.GetOutputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcLogicOutputHandle.AL_JASLOGIC_STATUS_LOGIC_1.ToString());
            const byte parameter = 0x03;

            var requestPayload = RequestUtils.BuildRequestPayload(0x01, 0x04, channelIndex,
                functionParameterIndex, parameter);

            var operation = Builder
                .InvokeFunctionProperty(0xDF, 0x00, requestPayload, responseAction)
                .BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.READ, channelIndex, functionParameterIndex));

            CommunicationController.Schedule(operation, lanleLor.Base.Priority.Low, ExecutionMode.Repetitive);
        }

        /// <summary>
        /// Same as GetLogicStatus, resolved through the STATUS_THRESHOLD output handle.
        /// </summary>
        public void GetLogicStatusThreshold(ushort channelIndex, Action<byte[]> responseAction)
        {
            Session.BeginRead(0x14);

            var functionParameterIndex = RequestUtils.GetOutputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcLogicOutputHandle.AL_JASLOGIC_STATUS_THRESHOLD.ToString());
            const byte parameter = 0x03;

            var requestPayload = RequestUtils.BuildRequestPayload(0x01, 0x04, channelIndex,
                functionParameterIndex, parameter);

            var operation = Builder
                .InvokeFunctionProperty(0xDF, 0x00, requestPayload, responseAction)
                .BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.READ, channelIndex, functionParameterIndex));

            CommunicationController.Schedule(operation, lanleLor.Base.Priority.Low, ExecutionMode.Repetitive);
        }

        /// <summary>
        /// Overrides the base hook that returns the parameter names this service works with.
        /// </summary>
        public override IEnumerable<string> GetNeddedParameters()
        {
            // A new list is built on every call, so a caller that changes it does not affect later
            // calls. The first name also forms the "Get.All." operation name in
            // GetAllNecessaryNgfcLogicParametersOperation.
            return new List<string>() {
                     "PID_JASLOGIC_FUNCTION_LOGIC",
                     "PID_JASLOGIC_THRESHOLD_TYPE",
                     "PID_JASLOGIC_THRESHOLD_1_HIGH",
                     "PID_JASLOGIC_THRESHOLD_1_LOW",
                     "PID_JASLOGIC_THRESHOLD_2_HIGH",
                     "PID_JASLOGIC_THRESHOLD_2_LOW",
                     "PID_JASLOGIC_THRESHOLD_3_HIGH",
                     "PID_JASLOGIC_THRESHOLD_3_LOW",
                     "PID_JASLOGIC_THRESHOLD_4_HIGH",
                     "PID_JASLOGIC_THRESHOLD_4_LOW",
                     "PID_JASLOGIC_THRESHOLD_5_HIGH",
                     "PID_JASLOGIC_THRESHOLD_5_LOW",
                     "PID_JASLOGIC_THRESHOLD_6_HIGH",
                     "PID_JASLOGIC_THRESHOLD_6_LOW",
                     "PID_JASLOGIC_THRESHOLD_7_HIGH",
                     "PID_JASLOGIC_THRESHOLD_7_LOW",
                     "PID_JASLOGIC_THRESHOLD_8_HIGH",
                     "PID_JASLOGIC_THRESHOLD_8_LOW",
                     "PID_JASLOGIC_THRESHOLD_9_HIGH",
                     "PID_JASLOGIC_THRESHOLD_9_LOW",
                     "PID_JASLOGIC_THRESHOLD_10_HIGH",
                     "PID_JASLOGIC_THRESHOLD_10_LOW",
                     "PID_JASLOGIC_THRESHOLD_11_HIGH",
                     "PID_JASLOGIC_THRESHOLD_11_LOW",
                     "PID_JASLOGIC_THRESHOLD_12_HIGH",
                     "PID_JASLOGIC_THRESHOLD_12_LOW",
                     "PID_JASLOGIC_SEND_THRESHOLD_HIGH",
                     "PID_JASLOGIC_TIME_THRESHOLD_HIGH",
                     "PID_JASLOGIC_SEND_THRESHOLD_LOW",
                     "PID_JASLOGIC_TIME_THRESHOLD_LOW",
                     "PID_JASLOGIC_THRESHOLD_IN_BETWEEN_ACTIVE",
                     "PID_JASLOGIC_TIME_THRESHOLD_MIDDLE",
                     "PID_JASLOGIC_CHANGE_THRESHOLD_MIREREN_TOOL",
                     "PID_JASLOGIC_TIME_THRESHOLD_MIDDLE",
                     "PID_JASLOGIC_INVERT"
                   };
        }

        /// <summary>
        /// Explicit interface event with no storage of its own: subscribing or unsubscribing
        /// through INgfcLogicService goes straight to the base-class ChannelParametersEvent, so
        /// both routes reach the same handlers.
        /// </summary>
        event EventHandler<Pellabex.Communication.Responses.Parameters.ReadAllChannelParametersArgs> INgfcLogicService.ChannelParametersEvent
        {
            add
            {
                base.ChannelParametersEvent += value;
            }
            remove
            {
                base.ChannelParametersEvent -= value;
            }
        }

        /// <summary>
        /// Explicit IService implementation that delegates to the base method; it is reachable only
        /// through an IService reference, not through the class type.
        /// </summary>
        bool IService.IsSimulatedDevice()
        {
            return base.IsSimulatedDevice();
        }
    }
}
