/*
 * Sends read and write commands for blind and shutter channels through the communication stack
 * inherited from BaseService, and builds per-channel parameter models. Every read opens a read
 * session under BlindServiceId and packs a two-byte state selector after the channel index. It
 * then schedules an operation whose raw response bytes go straight to the caller's callback. Every
 * write first asks DependencyChecker whether the named input is enabled and returns false without
 * touching the session if it is not; otherwise it opens a write session and schedules a three-byte
 * input command at high priority. The bulk position and status reads stay silent until
 * GetAllNgfcBlindParametersOperation has set IsChannelEnabled, and Clear drops the cached
 * NgfcBlind models along with the base parameter and name collections.
 */
using Autofac;
using Pellabex.Binary.Utils;
using Pellabex.Communication;
using Pellabex.Communication.Requests;
using Pellabex.Communication.Responses.Parameters;
using Pellabex.Communication.Services;
using Pellabex.Communication.Services.Events;
using Pellabex.Communication.Services.Interfaces;
using Pellabex.Interfaces;
using Pellabex.Models;
using Pellabex.Utils;
using Extension.NGFC.Communication.Model;
using Extension.NGFC.Communication.Model.Handle;
using Extension.NGFC.Communication.Services.Interfaces;
using Extension.NGFC.Xml.Interfaces;
using lanleLor.Base;
using lanleLor.Base.Interfaces;
using lanleLor.Base.Interfaces.Communication;
using lanleLor.Communication.PropertiesGenerator;

using System;
using System.Collections.Generic;
using System.Linq;
using Extension.NGFC.Model.Shutter;

namespace Extension.NGFC.Communication.Services {
	/// <summary>
	/// Implements both INgfcBlindService and IService on top of BaseService, which supplies
	/// Session, Builder, CommunicationController, DeviceDescriptionProvider, OperationNameCreator
	/// and the shared parameter collections used below. Reads report through callbacks and return
	/// nothing, while writes return whether the input gate let the command through.
	/// </summary>
	public class NgfcBlindService : BaseService, INgfcBlindService, IService {
		/// <summary>
		/// Passed to Session.BeginRead and Session.BeginWrite by every read and write method, so
		/// all sessions opened here carry the same service id.
		/// </summary>
		private const int BlindServiceId = 20;
		/// <summary>
		/// Identifies the blind function in the device description. It is converted with
		/// HexUtils.ConvertToHexString before each use, both to find the function for NgfcBlind and
		/// to select the function's channels and indexes for the bulk reads.
		/// </summary>
		private const ushort BlindFunctionId = 0xE005;
		/// <summary>
		/// First byte of every state-read payload. It is always paired with ReadObjectValueControl
		/// in the payload and with ReadPropertyPartOne in the builder call.
		/// </summary>
		private const byte ReadStateRequest = 0x01;
		private const byte ReadObjectValueControl = 0x04;
		/// <summary>
		/// First byte of every input-write payload. It is always paired with
		/// WriteObjectValueControl in the payload and with WritePropertyPartOne in the builder
		/// call.
		/// </summary>
		private const byte WriteRequest = 0x86;
		private const byte WriteObjectValueControl = 0x05;
		private const byte ReadPropertyPartOne = 0xE3;
		private const byte WritePropertyPartOne = 0xDA;
		/// <summary>
		/// Second byte of every three-byte write payload, sitting between the input index and the
		/// value byte.
		/// </summary>
		private const byte ValueInputCommand = 0x01;
		/// <summary>
		/// State selector for the operation status, used by both the single-channel read and the
		/// bulk read, which counts one byte (SizeOfBool) per channel.
		/// </summary>
		private const byte StatusOfOperationState = 0x08;
		/// <summary>
		/// Element size handed to both GetChannelAndIndexesPayload and ReadAllStatesFromChannel;
		/// the two calls in each bulk read must use the same size.
		/// </summary>
		private const byte SizeOfBool = 1;
		/// <summary>
		/// Element size for slat and shutter position bulk reads, two bytes per channel, matching
		/// the ushort type of their events.
		/// </summary>
		private const byte SizeOfUshort = 2;
		/// <summary>
		/// Length argument for the channel description string read by GetReadChannelNameOperation.
		/// </summary>
		private const byte ChannelNameLength = 24;
		/// <summary>
		/// Length argument shared by the forced-operation and both channel-alarm name reads in
		/// GetBlindNamesOperation.
		/// </summary>
		private const byte NameLength = 20;

		/// <summary>
		/// Cache of parameter models, with at most one entry per channel index added by
		/// GetNgfcBlindParameters. Clear replaces it with a new empty list, so a model handed out
		/// earlier keeps its data but is no longer found.
		/// </summary>
		private List<NgfcBlind> _ngfcBlinds;
		/// <summary>
		/// Has no default value and is not set by the constructor, so it must be assigned before
		/// any write method is called, because every write dereferences it first.
		/// </summary>
		public INgfcDependencyChecker DependencyChecker { get; set; }

		/// <summary>
		/// Handed to ReadAllStatesFromChannel by ReadAllBlindsPosition. Since an event is passed by
		/// its current delegate value, only handlers subscribed before that call are passed, and
		/// null is passed when none are.
		/// </summary>
		public event EventHandler<CommunicationEvent<ushort>> ReadAllBlindsPositionEvent;
		/// <summary>
		/// Handed to ReadAllStatesFromChannel by ReadAllSlatsPosition, with the same
		/// snapshot-at-call behaviour as the blind position event.
		/// </summary>
		public event EventHandler<CommunicationEvent<ushort>> ReadAllSlatsPositionEvent;
		/// <summary>
		/// Handed to ReadAllStatesFromChannel by ReadBlindAllSlatusesOfOperation, typed as byte to
		/// match the one-byte status size.
		/// </summary>
		public event EventHandler<CommunicationEvent<byte>> ReadAllSlatusesOfOperationEvent;

		/// <summary>
		/// Forwards all communication dependencies to BaseService and starts with an empty model
		/// cache. IsChannelEnabled and DependencyChecker are left to the base class and to the
		/// caller.
		/// </summary>
		public NgfcBlindService(ICommunicationController communicationController, ISession session,
			IOperationCreator operationCreator, IDeviceDescriptionProvider deviceDescriptionProvider,
			Pellabex.Communication.Services.Interfaces.IFramesService framesService)
			: base(communicationController, session, operationCreator, deviceDescriptionProvider, framesService) {
			_ngfcBlinds = new List<NgfcBlind>();
		}

		/// <summary>
		/// Returns the cached model for a channel or builds one from the parameters already
		/// gathered in ReadAllChannelParameters. The parameter reads must therefore have completed
		/// before this is called.
		/// </summary>
		public NgfcBlind GetNgfcBlindParameters(ushort channel) {
			// On a cache hit the same instance is returned, even if ReadAllChannelParameters has
			// received more batches since it was built; only Clear forces a rebuild.
			var ngfcBlind = _ngfcBlinds.FirstOrDefault(x => x.ChannelIndex == channel);
			if (ngfcBlind == null) {
				// Sorting by BatchIndex hands NgfcBlind the batches in order whatever order they
				// arrived in. For example, batches received as 2, 0, 1 are passed as 0, 1, 2.
				var allParameters = ReadAllChannelParameters.Where(x => x.ChannelIndex == channel).OrderBy(x => x.BatchIndex).ToList();
				// When no parameters exist for the channel, an exception is thrown and nothing is
				// cached, so a later call after the reads arrive can still succeed.
				if (!allParameters.Any())
					throw new ArgumentNullException($@"There are no blind parameters for {channel}.");

				// First throws InvalidOperationException if the device description has no function
				// whose id matches the converted BlindFunctionId.
				var blindFunction =
					DeviceDescriptionProvider.DeviceDescription.Functions.First(x =>
						x.Id == HexUtils.ConvertToHexString(BlindFunctionId));
				// The model is cached only after it is built successfully, so a constructor
				// failure leaves the cache unchanged.
				ngfcBlind = new NgfcBlind(allParameters, blindFunction);
				_ngfcBlinds.Add(ngfcBlind);
			}

			return ngfcBlind;
		}

		/// <summary>
		/// Looks up the description parameter's index for this channel by handle name, then returns
		/// the string read requests from ReadString starting at offset argument 0.
		/// </summary>
		public IEnumerable<IOperationRequest> GetReadChannelNameOperation(ushort channelIndex) {
			// The handle is passed as the enum member's name through ToString, so the lookup
			// depends on that name matching the device description.
			var parameterIndex = RequestUtils.GetParameterIndexFromChannel(DeviceDescriptionProvider, channelIndex,
				NgfcBlindParameterHandle.PID_JASBLIND_DESCRIPTION.ToString());
			return ReadString(channelIndex, parameterIndex, 0, ChannelNameLength);
		}

		/// <summary>
		/// Sets IsChannelEnabled as a side effect before building the requests. From this point on
		/// the three bulk read methods stop returning early, even if the returned requests are
		/// never run.
		/// </summary>
		public IEnumerable<IOperationRequest> GetAllNgfcBlindParametersOperation(ushort channel) {
			IsChannelEnabled = true;
			return GetAllNeeddedParametersOperations(channel, HexUtils.ConvertToHexString(BlindFunctionId));
		}

		/// <summary>
		/// Gathers string read requests for three names of one channel in a fixed order: the
		/// forced-operation name, then channel alarm 1, then channel alarm 2. The combined list is
		/// returned and nothing is scheduled in this method.
		/// </summary>
		public IEnumerable<IOperationRequest> GetBlindNamesOperation(ushort channelIndex) {
			var operations = new List<IOperationRequest>();

			// Each name has its own parameter index, looked up by handle name, and all three use
			// the same start argument 0 and NameLength.
			var forcedIndex = RequestUtils.GetParameterIndexFromChannel(DeviceDescriptionProvider, channelIndex,
				NgfcBlindParameterHandle.PID_JASBLIND_NAME_FORCED_2BIT.ToString());
			operations.AddRange(ReadString(channelIndex, forcedIndex, 0,
				NameLength));

			var channelAlarmIndex = RequestUtils.GetParameterIndexFromChannel(DeviceDescriptionProvider, channelIndex,
				NgfcBlindParameterHandle.PID_JASBLIND_NAME_CHANNEL_ALARM_1.ToString());
			operations.AddRange(ReadString(channelIndex, channelAlarmIndex, 0,
				NameLength));

			var channelAlarmIndex2 = RequestUtils.GetParameterIndexFromChannel(DeviceDescriptionProvider, channelIndex,
				NgfcBlindParameterHandle.PID_JASBLIND_NAME_CHANNEL_ALARM_2.ToString());
			operations.AddRange(ReadString(channelIndex, channelAlarmIndex2, 0,
				NameLength));

			return operations;
		}

		/// <summary>
		/// Overrides the base reset and empties the model cache, the gathered channel parameters
		/// and the gathered channel names. IsChannelEnabled is not touched here, so bulk reads stay
		/// enabled after a Clear.
		/// </summary>
		public override void Clear() {
			_ngfcBlinds = new List<NgfcBlind>();
			ReadAllChannelParameters.Clear();
			ReadAllChannelNamesArgs.Clear();
		}

		/// <summary>
		/// Reads the shutter position object value for one channel and passes the response bytes
		/// unchanged to responseAction.
		/// </summary>
		public void GetExposedInternalValues(ushort channelIndex, Action<byte[]> responseAction) {
			// The read session is begun before the operation is built and scheduled, the same
			// order every read method here follows.
			Session.BeginRead(BlindServiceId);
			var postion = (byte)FunctionObject.PID_JASBLIND_POS_SHUTTER;
			var fb = (byte)StateEnum.Fb;
			// Gives the payload of read type, control byte, channel index, then the two selector
			// bytes, here the position id from FunctionObject followed by StateEnum.Fb.
			var payload = RequestUtils.BuildRequestPayload(ReadStateRequest, ReadObjectValueControl, channelIndex, new byte[] { postion, fb });
			// Attaches responseAction to the operation so the response reaches the caller. The
			// operation is named from ReadState, the channel and the first selector byte, so reads
			// of the same state on the same channel get the same name.
			var operatin = Builder
				.InvokeFunctionProperty(ReadPropertyPartOne, 0x00, payload, responseAction)
				.BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.ReadState, channelIndex, postion));
			// Scheduled with the default overload, unlike writes, which pass High priority and
			// Insert with Exclusive.
			CommunicationController.Schedule(operatin);
		}

		/// <summary>
		/// Requests the operation status of every blind channel in one bulk read and reports
		/// through ReadAllSlatusesOfOperationEvent. It does nothing until
		/// GetAllNgfcBlindParametersOperation has enabled channels.
		/// </summary>
		public void ReadBlindAllSlatusesOfOperation() {
			if (!IsChannelEnabled) {
				return;
			}

			// Builds the channel and index list for the blind function, with the
			// StatusOfOperationState selector and one byte per value.
			var channelAndIndexesPayload = RequestUtils.GetChannelAndIndexesPayload(DeviceDescriptionProvider, HexUtils.ConvertToHexString(BlindFunctionId), StatusOfOperationState, SizeOfBool);
			// The method name is passed as the operation label, and SizeOfBool is passed again so
			// that splitting the response agrees with the size used in the payload.
			ReadAllStatesFromChannel(channelAndIndexesPayload, nameof(ReadBlindAllSlatusesOfOperation), ReadAllSlatusesOfOperationEvent, SizeOfBool);
		}

		/// <summary>
		/// Reads the operation status of a single channel, pairing StatusOfOperationState with
		/// StateEnum.Fb as the selector bytes.
		/// </summary>
		public void GetStatusOfOperation(ushort channelIndex, Action<byte[]> responseAction) {
			Session.BeginRead(BlindServiceId);
			var state = StatusOfOperationState;
			var fb = (byte)StateEnum.Fb;
			var payload = RequestUtils.BuildRequestPayload(ReadStateRequest, ReadObjectValueControl, channelIndex, new byte[] { state, fb });
			var operatin = Builder
				.InvokeFunctionProperty(ReadPropertyPartOne, 0x00, payload, responseAction)
				.BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.ReadState, channelIndex, state));
			CommunicationController.Schedule(operatin);
		}

		/// <summary>
		/// A read despite the writePayload variable name: it pairs the LimitTravelRange selector
		/// with StateEnum.Fb and uses the read constants and the default schedule.
		/// </summary>
		public void GetLimitIsActive(ushort channelIndex, Action<byte[]> responseAction) {
			Session.BeginRead(BlindServiceId);
			var limitTravelRange = (byte)StateEnum.LimitTravelRange;
			var operationActive = (byte)StateEnum.Fb;
			var writePayload = RequestUtils.BuildRequestPayload(ReadStateRequest, ReadObjectValueControl, channelIndex, new byte[] { limitTravelRange, operationActive });
			var operatin = Builder
				.InvokeFunctionProperty(ReadPropertyPartOne, 0x00, writePayload, responseAction)
				.BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.ReadState, channelIndex, limitTravelRange));
			CommunicationController.Schedule(operatin);
		}

		/// <summary>
		/// Bulk read of slat positions for all blind channels, two bytes each, reported through
		/// ReadAllSlatsPositionEvent; it does nothing until channels are enabled.
		/// </summary>
		public void ReadAllSlatsPosition() {
			if (!IsChannelEnabled) {
				return;
			}

			var channelAndIndexesPayload = RequestUtils.GetChannelAndIndexesPayload(DeviceDescriptionProvider, HexUtils.ConvertToHexString(BlindFunctionId), (byte)StateEnum.SlatPosition, SizeOfUshort);
			ReadAllStatesFromChannel(channelAndIndexesPayload, nameof(ReadAllSlatsPosition), ReadAllSlatsPositionEvent, SizeOfUshort);
		}

		/// <summary>
		/// Reads one channel's slat position, with SlatPosition as the first selector and
		/// CurrentSlatPosition as the second instead of Fb.
		/// </summary>
		public void GetSlatPosition(ushort channelIndex, Action<byte[]> responseAction) {
			Session.BeginRead(BlindServiceId);
			var slatPosition = (byte)StateEnum.SlatPosition;
			var currentSlatPosition = (byte)StateEnum.CurrentSlatPosition;
			var payload = RequestUtils.BuildRequestPayload(ReadStateRequest, ReadObjectValueControl, channelIndex, new byte[] { slatPosition, currentSlatPosition });
			var operatin = Builder
				.InvokeFunctionProperty(ReadPropertyPartOne, 0x00, payload, responseAction)
				.BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.ReadState, channelIndex, slatPosition));
			CommunicationController.Schedule(operatin);
		}

		/// <summary>
		/// Bulk read of shutter positions for all blind channels, two bytes each, reported through
		/// ReadAllBlindsPositionEvent; it does nothing until channels are enabled.
		/// </summary>
		public void ReadAllBlindsPosition() {
			if (!IsChannelEnabled) {
				return;
			}

			var channelAndIndexesPayload = RequestUtils.GetChannelAndIndexesPayload(DeviceDescriptionProvider, HexUtils.ConvertToHexString(BlindFunctionId), (byte)StateEnum.ShutterPosition, SizeOfUshort);
			ReadAllStatesFromChannel(channelAndIndexesPayload, nameof(ReadAllBlindsPosition), ReadAllBlindsPositionEvent, SizeOfUshort);
		}

		/// <summary>
		/// Reads one channel's shutter position, with ShutterPosition as the first selector and
		/// CurrentShutterhPosition as the second.
		/// </summary>
		public void GetBlindPosition(ushort channelIndex, Action<byte[]> responseAction) {
			Session.BeginRead(BlindServiceId);
			var shutterPosition = (byte)StateEnum.ShutterPosition;
			var currentShutterPosition = (byte)StateEnum.CurrentShutterhPosition;
			var payload = RequestUtils.BuildRequestPayload(ReadStateRequest, ReadObjectValueControl, channelIndex, new byte[] { shutterPosition, currentShutterPosition });
			var operatin = Builder
				.InvokeFunctionProperty(ReadPropertyPartOne, 0x00, payload, responseAction)
				.BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.ReadState, channelIndex, shutterPosition));
			CommunicationController.Schedule(operatin);
		}

		/// <summary>
		/// Reads the SunProtectionStatus state paired with Fb and passes the raw response bytes to
		/// responseAction without decoding them.
		/// </summary>
		public void GetSunProtectionStatuses(ushort channelIndex, Action<byte[]> responseAction) {
			Session.BeginRead(BlindServiceId);
			var statuses = (byte)StateEnum.SunProtectionStatus;
			var fb = (byte)StateEnum.Fb;
			var payload = RequestUtils.BuildRequestPayload(ReadStateRequest, ReadObjectValueControl, channelIndex, new byte[] { statuses, fb });
			var operatin = Builder
				.InvokeFunctionProperty(ReadPropertyPartOne, 0x00, payload, responseAction)
				.BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.ReadState, channelIndex, statuses));
			CommunicationController.Schedule(operatin);
		}

		/// <summary>
		/// Same pattern as GetSunProtectionStatuses but with the SunIsActive selector. The
		/// operation name also differs, because it is built from that first selector byte.
		/// </summary>
		public void GetSunProtectionStatusesBytes(ushort channelIndex, Action<byte[]> responseAction) {
			Session.BeginRead(BlindServiceId);
			var statuses = (byte)StateEnum.SunIsActive;
			var fb = (byte)StateEnum.Fb;
			var payload = RequestUtils.BuildRequestPayload(ReadStateRequest, ReadObjectValueControl, channelIndex, new byte[] { statuses, fb });
			var operatin = Builder
				.InvokeFunctionProperty(ReadPropertyPartOne, 0x00, payload, responseAction)
				.BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.ReadState, channelIndex, statuses));
			CommunicationController.Schedule(operatin);
		}

		/// <summary>
		/// Reads the ScenesPosition state with EvaluatetPosition as the second selector byte.
		/// </summary>
		public void GetScenesPosition(ushort channelIndex, Action<byte[]> responseAction) {
			Session.BeginRead(BlindServiceId);
			var scenesPosition = (byte)StateEnum.ScenesPosition;
			var evaluatetPosition = (byte)StateEnum.EvaluatetPosition;
			var payload = RequestUtils.BuildRequestPayload(ReadStateRequest, ReadObjectValueControl, channelIndex, new byte[] { scenesPosition, evaluatetPosition });
			var operatin = Builder
				.InvokeFunctionProperty(ReadPropertyPartOne, 0x00, payload, responseAction)
				.BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.ReadState, channelIndex, scenesPosition));
			CommunicationController.Schedule(operatin);
		}

		public void GetSunProtectionSlatAndHeightPosition(ushort channelIndex, Action<byte[]> responseAction) {

		}

		/// <summary>
		/// Reads the SafetyAlarmStatus state paired with Fb for one channel.
		/// </summary>
		public void GetSafetyAlarmsStatus(ushort channelIndex, Action<byte[]> responseAction) {
			Session.BeginRead(BlindServiceId);
			var safetyAlarmStatus = (byte)StateEnum.SafetyAlarmStatus;
			var fb = (byte)StateEnum.Fb;
			var payload = RequestUtils.BuildRequestPayload(ReadStateRequest, ReadObjectValueControl, channelIndex, new byte[] { safetyAlarmStatus, fb });
			var operatin = Builder
				.InvokeFunctionProperty(ReadPropertyPartOne, 0x00, payload, responseAction)
				.BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.ReadState, channelIndex, safetyAlarmStatus));
			CommunicationController.Schedule(operatin);
		}

		/// <summary>
		/// Write commands share one shape: a gate check, a write session, an input index looked up
		/// by handle name, then a payload of index, ValueInputCommand and one value byte. MoveUp
		/// writes MovementState.MovingUper to the up/down input.
		/// </summary>
		public bool MoveUp(ushort channelIndex) {
			// When the input is disabled, false is returned before Session.BeginWrite, so no write
			// session is opened and nothing is scheduled.
			var isInputEnabled = DependencyChecker.IsInputEnabled(channelIndex, NgfcBlindInputHandle.AL_JASBLIND_UP_DOWN.ToString());
			if (!isInputEnabled)
				return isInputEnabled;

			Session.BeginWrite(BlindServiceId);
			// The input index comes from the device description for this channel and the handle's
			// enum member name, and it becomes the first of the three value bytes.
			var movementIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcBlindInputHandle.AL_JASBLIND_UP_DOWN.ToString());
			var moveUpDownCommand = ValueInputCommand;
			var moveUp = (byte)MovementState.MovingUper;
			// Gives the payload of write type, control byte, channel index, then input index,
			// ValueInputCommand and the movement value.
			var writePayload = RequestUtils.BuildRequestPayload(WriteRequest, WriteObjectValueControl, channelIndex, new byte[] { movementIndex, moveUpDownCommand, moveUp });
			// No response callback is passed for writes, so the caller learns only from the return
			// value whether the command was scheduled.
			var operatin = Builder
				.InvokeFunctionProperty(WritePropertyPartOne, 0x00, writePayload)
				.BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.Write, channelIndex, movementIndex));
			// Movement commands go in with High priority and the Insert and Exclusive execution
			// modes, while reads use the default schedule.
			CommunicationController.Schedule(operatin, Priority.High, ExecutionMode.Insert | ExecutionMode.Exclusive);
			// Always true here, because the false case returned earlier.
			return isInputEnabled;
		}

		/// <summary>
		/// Uses the same up/down input as MoveUp; only the value byte differs, MovingDown instead
		/// of MovingUper.
		/// </summary>
		public bool MoveDown(ushort channelIndex) {
			var isInputEnabled = DependencyChecker.IsInputEnabled(channelIndex, NgfcBlindInputHandle.AL_JASBLIND_UP_DOWN.ToString());
			if (!isInputEnabled)
				return isInputEnabled;

			Session.BeginWrite(BlindServiceId);
			var movementIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcBlindInputHandle.AL_JASBLIND_UP_DOWN.ToString());
			var moveUpDownCommand = ValueInputCommand;
			var moveDown = (byte)MovementState.MovingDown;
			var writePayload = RequestUtils.BuildRequestPayload(WriteRequest, WriteObjectValueControl, channelIndex, new byte[] { movementIndex, moveUpDownCommand, moveDown });
			var operatin = Builder
				.InvokeFunctionProperty(WritePropertyPartOne, 0x00, writePayload)
				.BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.Write, channelIndex, movementIndex));
			CommunicationController.Schedule(operatin, Priority.High, ExecutionMode.Insert | ExecutionMode.Exclusive);
			return isInputEnabled;
		}

		/// <summary>
		/// Writes MovingUper to the step/stop input, which is a separate input from the up/down
		/// input used by MoveUp.
		/// </summary>
		public bool StepUp(ushort channelIndex) {
			// The handle name is computed once and reused for both the gate check and the index
			// lookup, so the two cannot differ.
			var jasBladeStepStop = NgfcBlindInputHandle.AL_JASBLIND_STEP_STOP.ToString();
			var isInputEnabled = DependencyChecker.IsInputEnabled(channelIndex, jasBladeStepStop);
			if (!isInputEnabled)
				return isInputEnabled;

			Session.BeginWrite(BlindServiceId);
			var stepStopIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, jasBladeStepStop);
			var command = ValueInputCommand;
			var stepUpCommand = (byte)MovementState.MovingUper;
			var writePayload = RequestUtils.BuildRequestPayload(WriteRequest, WriteObjectValueControl, channelIndex, new byte[] { stepStopIndex, command, stepUpCommand });
			var operatin = Builder
				.InvokeFunctionProperty(WritePropertyPartOne, 0x00, writePayload)
				.BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.Write, channelIndex, stepStopIndex));
			CommunicationController.Schedule(operatin, Priority.High, ExecutionMode.Insert | ExecutionMode.Exclusive);
			return isInputEnabled;
		}

		/// <summary>
		/// Writes MovingDown to the step/stop input, gated on that input the same way as StepUp.
		/// </summary>
		public bool StepDown(ushort channelIndex) {
			var jasBladeStepStop = NgfcBlindInputHandle.AL_JASBLIND_STEP_STOP.ToString();
			var isInputEnabled = DependencyChecker.IsInputEnabled(channelIndex, jasBladeStepStop);
			if (!isInputEnabled)
				return isInputEnabled;

			Session.BeginWrite(BlindServiceId);
			var stepStopIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, jasBladeStepStop);
			var command = ValueInputCommand;
			var stepDownComand = (byte)MovementState.MovingDown;
			var writePayload = RequestUtils.BuildRequestPayload(WriteRequest, WriteObjectValueControl, channelIndex, new byte[] { stepStopIndex, command, stepDownComand });
			var operatin = Builder
				.InvokeFunctionProperty(WritePropertyPartOne, 0x00, writePayload)
				.BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.Write, channelIndex, stepStopIndex));
			CommunicationController.Schedule(operatin, Priority.High, ExecutionMode.Insert | ExecutionMode.Exclusive);
			return isInputEnabled;
		}

		/// <summary>
		/// Shares the step/stop input handle, gate and payload layout with StepUp and StepDown.
		/// </summary>
		public bool Stop(ushort channelIndex) {
			var jasBladeStepStop = NgfcBlindInputHandle.AL_JASBLIND_STEP_STOP.ToString();
			var isInputEnabled = DependencyChecker.IsInputEnabled(channelIndex, jasBladeStepStop);
			if (!isInputEnabled)
				return isInputEnabled;

			Session.BeginWrite(BlindServiceId);
			var stepStopIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, jasBladeStepStop);
			var command = ValueInputCommand;
			var stepDownComand = (byte)MovementState.MovingDown;
			var writePayload = RequestUtils.BuildRequestPayload(WriteRequest, WriteObjectValueControl, channelIndex, new byte[] { stepStopIndex, command, stepDownComand });
			var operatin = Builder
				.InvokeFunctionProperty(WritePropertyPartOne, 0x00, writePayload)
				.BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.Write, channelIndex, stepStopIndex));
			CommunicationController.Schedule(operatin, Priority.High, ExecutionMode.Insert | ExecutionMode.Exclusive);
			return isInputEnabled;
		}

		/// <summary>
		/// Writes a constant value byte of 0 to the reference travel input, so the command carries
		/// no caller data.
		/// </summary>
		public bool TriggerReferenceTravel(ushort channelIndex) {
			var isInputEnabled = DependencyChecker.IsInputEnabled(channelIndex, NgfcBlindInputHandle.AL_JASBLIND_REFERENCE_TRAVEL.ToString());
			if (!isInputEnabled)
				return isInputEnabled;

			Session.BeginWrite(BlindServiceId);
			var referenceTravelIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcBlindInputHandle.AL_JASBLIND_REFERENCE_TRAVEL.ToString());
			var command = ValueInputCommand;
			var heightPosition = (byte)0;
			var writePayload = RequestUtils.BuildRequestPayload(WriteRequest, WriteObjectValueControl, channelIndex, new byte[] { referenceTravelIndex, command, heightPosition });
			var operatin = Builder
				.InvokeFunctionProperty(WritePropertyPartOne, 0x00, writePayload)
				.BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.Write, channelIndex, referenceTravelIndex));
			CommunicationController.Schedule(operatin, Priority.High, ExecutionMode.Insert | ExecutionMode.Exclusive);
			return isInputEnabled;
		}

		/// <summary>
		/// Writes a constant value byte of 0 to the calibration travel input, gated on that same
		/// input.
		/// </summary>
		public bool TriggerCalibrationTravel(ushort channelIndex) {
			var isInputEnabled = DependencyChecker.IsInputEnabled(channelIndex, NgfcBlindInputHandle.AL_JASBLIND_CALIBRATION_TRAVEL.ToString());
			if (!isInputEnabled)
				return isInputEnabled;

			Session.BeginWrite(BlindServiceId);
			var calibrationTravelIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcBlindInputHandle.AL_JASBLIND_CALIBRATION_TRAVEL.ToString());
			var command = ValueInputCommand;
			var heightPosition = (byte)0;
			var writePayload = RequestUtils.BuildRequestPayload(WriteRequest, WriteObjectValueControl, channelIndex, new byte[] { calibrationTravelIndex, command, heightPosition });
			var operatin = Builder
				.InvokeFunctionProperty(WritePropertyPartOne, 0x00, writePayload)
				.BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.Write, channelIndex, calibrationTravelIndex));
			CommunicationController.Schedule(operatin, Priority.High, ExecutionMode.Insert | ExecutionMode.Exclusive);
			return isInputEnabled;
		}

		/// <summary>
		/// Forwards the caller's height byte unchanged as the value. No range check happens here,
		/// so any value from 0 to 255 is sent.
		/// </summary>
		public bool MoveToHeightPosition(ushort channelIndex, byte heightPosition) {
			var isInputEnabled = DependencyChecker.IsInputEnabled(channelIndex, NgfcBlindInputHandle.AL_JASBLIND_HEIGHT_POSITION.ToString());
			if (!isInputEnabled)
				return isInputEnabled;

			Session.BeginWrite(BlindServiceId);
			var heightPositionIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcBlindInputHandle.AL_JASBLIND_HEIGHT_POSITION.ToString());
			var command = ValueInputCommand;
			var writePayload = RequestUtils.BuildRequestPayload(WriteRequest, WriteObjectValueControl, channelIndex, new byte[] { heightPositionIndex, command, heightPosition });
			var operatin = Builder
				.InvokeFunctionProperty(WritePropertyPartOne, 0x00, writePayload)
				.BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.Write, channelIndex, heightPositionIndex));
			CommunicationController.Schedule(operatin, Priority.High, ExecutionMode.Insert | ExecutionMode.Exclusive);
			return isInputEnabled;
		}

		/// <summary>
		/// Forwards the caller's slat byte unchanged to the slat position input. The local named
		/// heightPositionIndex holds the slat input's index.
		/// </summary>
		public bool MoveToSlatPosition(ushort channelIndex, byte slatPosition) {
			var isInputEnabled = DependencyChecker.IsInputEnabled(channelIndex, NgfcBlindInputHandle.AL_JASBLIND_SLATPOSITION.ToString());
			if (!isInputEnabled)
				return isInputEnabled;

			Session.BeginWrite(BlindServiceId);
			var heightPositionIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcBlindInputHandle.AL_JASBLIND_SLATPOSITION.ToString());
			var command = ValueInputCommand;
			var writePayload = RequestUtils.BuildRequestPayload(WriteRequest, WriteObjectValueControl, channelIndex, new byte[] { heightPositionIndex, command, slatPosition });
			var operatin = Builder
				.InvokeFunctionProperty(WritePropertyPartOne, 0x00, writePayload)
				.BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.Write, channelIndex, heightPositionIndex));
			CommunicationController.Schedule(operatin, Priority.High, ExecutionMode.Insert | ExecutionMode.Exclusive);
			return isInputEnabled;
		}

		/// <summary>
		/// Encodes the flag as a single byte, true as 1 and false as 0, for the limit travel input.
		/// </summary>
		public bool LimitTravelRange(ushort channelIndex, bool limitTravel) {
			var isInputEnabled = DependencyChecker.IsInputEnabled(channelIndex, NgfcBlindInputHandle.AL_JASBLIND_LIMIT_TRAVEL.ToString());
			if (!isInputEnabled)
				return isInputEnabled;

			Session.BeginWrite(BlindServiceId);
			var limitTravelIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcBlindInputHandle.AL_JASBLIND_LIMIT_TRAVEL.ToString());
			var command = ValueInputCommand;
			var value = limitTravel ? (byte)1 : (byte)0;
			var writePayload = RequestUtils.BuildRequestPayload(WriteRequest, WriteObjectValueControl, channelIndex, new byte[] { limitTravelIndex, command, value });
			var operatin = Builder
				.InvokeFunctionProperty(WritePropertyPartOne, 0x00, writePayload)
				.BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.Write, channelIndex, limitTravelIndex));
			CommunicationController.Schedule(operatin, Priority.High, ExecutionMode.Insert | ExecutionMode.Exclusive);
			return isInputEnabled;
		}

		/// <summary>
		/// Gated on and written to the calibration travel input, like TriggerCalibrationTravel, but
		/// with MovingUper as the value instead of 0.
		/// </summary>
		public bool MoveUpLimited(ushort channelIndex) {
			var isInputEnabled = DependencyChecker.IsInputEnabled(channelIndex, NgfcBlindInputHandle.AL_JASBLIND_CALIBRATION_TRAVEL.ToString());
			if (!isInputEnabled)
				return isInputEnabled;

			Session.BeginWrite(BlindServiceId);
			var calibrationTravelIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcBlindInputHandle.AL_JASBLIND_CALIBRATION_TRAVEL.ToString());
			var command = ValueInputCommand;
			var heightPosition = (byte)MovementState.MovingUper;
			var writePayload = RequestUtils.BuildRequestPayload(WriteRequest, WriteObjectValueControl, channelIndex, new byte[] { calibrationTravelIndex, command, heightPosition });
			var operatin = Builder
				.InvokeFunctionProperty(WritePropertyPartOne, 0x00, writePayload)
				.BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.Write, channelIndex, calibrationTravelIndex));
			CommunicationController.Schedule(operatin, Priority.High, ExecutionMode.Insert | ExecutionMode.Exclusive);
			return isInputEnabled;
		}

		/// <summary>
		/// Same input as MoveUpLimited, with MovingDown as the value byte.
		/// </summary>
		public bool MoveDownLimited(ushort channelIndex) {
			var isInputEnabled = DependencyChecker.IsInputEnabled(channelIndex, NgfcBlindInputHandle.AL_JASBLIND_CALIBRATION_TRAVEL.ToString());
			if (!isInputEnabled)
				return isInputEnabled;

			Session.BeginWrite(BlindServiceId);
			var calibrationTravelIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcBlindInputHandle.AL_JASBLIND_CALIBRATION_TRAVEL.ToString());
			var command = ValueInputCommand;
			var heightPosition = (byte)MovementState.MovingDown;
			var writePayload = RequestUtils.BuildRequestPayload(WriteRequest, WriteObjectValueControl, channelIndex, new byte[] { calibrationTravelIndex, command, heightPosition });
			var operatin = Builder
				.InvokeFunctionProperty(WritePropertyPartOne, 0x00, writePayload)
				.BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.Write, channelIndex, calibrationTravelIndex));
			CommunicationController.Schedule(operatin, Priority.High, ExecutionMode.Insert | ExecutionMode.Exclusive);
			return isInputEnabled;
		}

		/// <summary>
		/// Converts the caller's scene number by subtracting one before sending it to the 8-bit
		/// scene input.
		/// </summary>
		public bool RecallScene(ushort channelIndex, byte sceneNumber) {
			var isInputEnabled = DependencyChecker.IsInputEnabled(channelIndex, NgfcBlindInputHandle.AL_JASBLIND_SCENE_8_BIT.ToString());
			if (!isInputEnabled)
				return isInputEnabled;

			Session.BeginWrite(BlindServiceId);
			var sceneIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcBlindInputHandle.AL_JASBLIND_SCENE_8_BIT.ToString());
			var command = ValueInputCommand;
			// The arithmetic is done in int and then cast to byte. For example, scene 1 is sent as
			// 0 and scene 16 as 15, while scene 0 gives -1, which in an unchecked context wraps to
			// 255.
			var scene = (byte)(sceneNumber - 1);
			var writePayload = RequestUtils.BuildRequestPayload(WriteRequest, WriteObjectValueControl, channelIndex, new byte[] { sceneIndex, command, scene });
			var operatin = Builder
				.InvokeFunctionProperty(WritePropertyPartOne, 0x00, writePayload)
				.BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.Write, channelIndex, sceneIndex));
			CommunicationController.Schedule(operatin, Priority.High, ExecutionMode.Insert | ExecutionMode.Exclusive);
			return isInputEnabled;
		}

		/// <summary>
		/// Uses the same scene input as RecallScene, but the value is offset by 127 instead of
		/// minus 1.
		/// </summary>
		public bool StoreScene(ushort channelIndex, byte sceneNumber) {
			var isInputEnabled = DependencyChecker.IsInputEnabled(channelIndex, NgfcBlindInputHandle.AL_JASBLIND_SCENE_8_BIT.ToString());
			if (!isInputEnabled)
				return isInputEnabled;

			Session.BeginWrite(BlindServiceId);
			var sceneIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcBlindInputHandle.AL_JASBLIND_SCENE_8_BIT.ToString());
			var command = ValueInputCommand;
			// For example, scene 1 is sent as 128 and scene 16 as 143. A scene number of 129 or
			// more gives 256 or more, which in an unchecked context wraps back into 0 to 127.
			var scene = (byte)(sceneNumber + 127);
			var writePayload = RequestUtils.BuildRequestPayload(WriteRequest, WriteObjectValueControl, channelIndex, new byte[] { sceneIndex, command, scene });
			var operatin = Builder
				.InvokeFunctionProperty(WritePropertyPartOne, 0x00, writePayload)
				.BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.Write, channelIndex, sceneIndex));
			CommunicationController.Schedule(operatin, Priority.High, ExecutionMode.Insert | ExecutionMode.Exclusive);
			return isInputEnabled;
		}

		/// <summary>
		/// Mode None returns false before the gate check, so neither DependencyChecker nor the
		/// session is touched in that case.
		/// </summary>
		public bool Set1BitForcedOperation(ushort channelIndex, bool isForcedOperation, ForcedOperationMode forcedOperationMode) {
			if (forcedOperationMode == ForcedOperationMode.None)
				return false;

			var isInputEnabled = DependencyChecker.IsInputEnabled(channelIndex, NgfcBlindInputHandle.AL_JASBLIND_FORCE_OPERATION.ToString());
			if (!isInputEnabled)
				return isInputEnabled;

			Session.BeginWrite(BlindServiceId);
			var force1bitIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcBlindInputHandle.AL_JASBLIND_FORCE_OPERATION.ToString());
			var command = ValueInputCommand;
			// The value starts at 0 and is changed only by the two mode checks below, so a mode
			// they do not name sends 0.
			var forcedOperation = (byte)0;
			// In Activated1Bit0Active the flag is inverted: forced true sends 0 and forced false
			// sends 1.
			if (forcedOperationMode == ForcedOperationMode.Activated1Bit0Active)
				forcedOperation = (byte)(isForcedOperation ? 0 : 1);
			// Activated1Bit1Active and Activated2Bit both send the flag directly, true as 1 and
			// false as 0.
			if (forcedOperationMode == ForcedOperationMode.Activated1Bit1Active
				|| forcedOperationMode == ForcedOperationMode.Activated2Bit)
				forcedOperation = (byte)(isForcedOperation ? 1 : 0);
			var writePayload = RequestUtils.BuildRequestPayload(WriteRequest, WriteObjectValueControl, channelIndex, new byte[] { force1bitIndex, command, forcedOperation });
			var operatin = Builder
				.InvokeFunctionProperty(WritePropertyPartOne, 0x00, writePayload)
				.BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.Write, channelIndex, force1bitIndex));
			CommunicationController.Schedule(operatin, Priority.High, ExecutionMode.Insert | ExecutionMode.Exclusive);
			return isInputEnabled;
		}

		/// <summary>
		/// Like the 1-bit method, mode None returns false before any gate check. Here the mode is
		/// not used further; only the two bits decide the value.
		/// </summary>
		public bool Set2BitForcedOperation(ushort channelIndex, bool bit1, bool bit2, ForcedOperationMode forcedOperationMode) {
			if (forcedOperationMode == ForcedOperationMode.None)
				return false;

			var isInputEnabled = DependencyChecker.IsInputEnabled(channelIndex, NgfcBlindInputHandle.AL_JASBLIND_FORCED_OPERATION.ToString());
			if (!isInputEnabled)
				return isInputEnabled;

			Session.BeginWrite(BlindServiceId);
			var command = ValueInputCommand;
			// The value is 0 unless bit1 is set, so bit2 matters only when bit1 is true: both true
			// give Forced2Bit.Move, and bit1 alone gives Forced2Bit.StopUpLock.
			var forced2Bit = (byte)0;
			if (bit1 && bit2)
				forced2Bit = (byte)Forced2Bit.Move;
			if (bit1 && !bit2)
				forced2Bit = (byte)Forced2Bit.StopUpLock;

			// The index lookup happens after the value is chosen, which has no effect on the
			// result because the two steps do not depend on each other.
			var force2bitIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcBlindInputHandle.AL_JASBLIND_FORCED_OPERATION.ToString());
			var writePayload = RequestUtils.BuildRequestPayload(WriteRequest, WriteObjectValueControl, channelIndex, new byte[] { force2bitIndex, command, forced2Bit });
			var operatin = Builder
				.InvokeFunctionProperty(WritePropertyPartOne, 0x00, writePayload)
				.BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.Write, channelIndex, force2bitIndex));
			CommunicationController.Schedule(operatin, Priority.High, ExecutionMode.Insert | ExecutionMode.Exclusive);
			return isInputEnabled;
		}

		/// <summary>
		/// Writes 1 or 0 to the automatic activation input. The flag is turned into an int first
		/// and cast to byte inside the payload array.
		/// </summary>
		public bool SetAutomaticControl(ushort channelIndex, bool automaticControl) {
			var isInputEnabled = DependencyChecker.IsInputEnabled(channelIndex, NgfcBlindInputHandle.AL_JASBLIND_ACTIVATION_AUTOMATIC.ToString());
			if (!isInputEnabled)
				return isInputEnabled;

			Session.BeginWrite(BlindServiceId);
			var enableAutomaticControl = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcBlindInputHandle.AL_JASBLIND_ACTIVATION_AUTOMATIC.ToString());
			var command = ValueInputCommand;
			var activeDependCom = automaticControl ? 1 : 0;
			var writePayload = RequestUtils.BuildRequestPayload(WriteRequest, WriteObjectValueControl, channelIndex, new byte[] { enableAutomaticControl, command, (byte)activeDependCom });
			var operatin = Builder
				.InvokeFunctionProperty(WritePropertyPartOne, 0x00, writePayload)
				.BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.Write, channelIndex, enableAutomaticControl));
			CommunicationController.Schedule(operatin, Priority.High, ExecutionMode.Insert | ExecutionMode.Exclusive);
			return isInputEnabled;
		}

		/// <summary>
		/// Sends the directControl flag as-is, true as 1 and false as 0, to the input whose handle
		/// is DIRECT_MODE_DISABLE, with no inversion in this method.
		/// </summary>
		public bool SetDirectControl(ushort channelIndex, bool directControl) {
			var isInputEnabled = DependencyChecker.IsInputEnabled(channelIndex, NgfcBlindInputHandle.AL_JASBLIND_DIRECT_MODE_DISABLE.ToString());
			if (!isInputEnabled)
				return isInputEnabled;

			Session.BeginWrite(BlindServiceId);
			var directModeDisable = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcBlindInputHandle.AL_JASBLIND_DIRECT_MODE_DISABLE.ToString());
			var command = ValueInputCommand;
			var activeDependCom = directControl ? 1 : 0;
			var writePayload = RequestUtils.BuildRequestPayload(WriteRequest, WriteObjectValueControl, channelIndex, new byte[] { directModeDisable, command, (byte)activeDependCom });
			var operatin = Builder
				.InvokeFunctionProperty(WritePropertyPartOne, 0x00, writePayload)
				.BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.Write, channelIndex, directModeDisable));
			CommunicationController.Schedule(operatin, Priority.High, ExecutionMode.Insert | ExecutionMode.Exclusive);
			return isInputEnabled;
		}

		/// <summary>
		/// Sends the flag parameter, named directControl here, as-is, true as 1 and false as 0, to
		/// the AUTOMATIC_MODE_DISABLE input.
		/// </summary>
		public bool SetAutomaticBlocked(ushort channelIndex, bool directControl) {
			var isInputEnabled = DependencyChecker.IsInputEnabled(channelIndex, NgfcBlindInputHandle.AL_JASBLIND_AUTOMATIC_MODE_DISABLE.ToString());
			if (!isInputEnabled)
				return isInputEnabled;

			Session.BeginWrite(BlindServiceId);
			var automaticModeDisable = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcBlindInputHandle.AL_JASBLIND_AUTOMATIC_MODE_DISABLE.ToString());
			var command = ValueInputCommand;
			var activeDependCom = directControl ? 1 : 0;
			var writePayload = RequestUtils.BuildRequestPayload(WriteRequest, WriteObjectValueControl, channelIndex, new byte[] { automaticModeDisable, command, (byte)activeDependCom });
			var operatin = Builder
				.InvokeFunctionProperty(WritePropertyPartOne, 0x00, writePayload)
				.BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.Write, channelIndex, automaticModeDisable));
			CommunicationController.Schedule(operatin, Priority.High, ExecutionMode.Insert | ExecutionMode.Exclusive);
			return isInputEnabled;
		}

		/// <summary>
		/// Writes the sun flag as 1 or 0 to the sun input, gated on that same input.
		/// </summary>
		public bool SetSun(ushort channelIndex, bool sun) {
			var isInputEnabled = DependencyChecker.IsInputEnabled(channelIndex, NgfcBlindInputHandle.AL_JASBLIND_SUN.ToString());
			if (!isInputEnabled)
				return isInputEnabled;

			Session.BeginWrite(BlindServiceId);
			var sunIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcBlindInputHandle.AL_JASBLIND_SUN.ToString());
			var command = ValueInputCommand;
			var activeDependCom = sun ? 1 : 0;
			var writePayload = RequestUtils.BuildRequestPayload(WriteRequest, WriteObjectValueControl, channelIndex, new byte[] { sunIndex, command, (byte)activeDependCom });
			var operatin = Builder
				.InvokeFunctionProperty(WritePropertyPartOne, 0x00, writePayload)
				.BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.Write, channelIndex, sunIndex));
			CommunicationController.Schedule(operatin, Priority.High, ExecutionMode.Insert | ExecutionMode.Exclusive);
			return isInputEnabled;
		}

		/// <summary>
		/// Writes the presence flag as 1 or 0 to the presence input, gated on that same input.
		/// </summary>
		public bool SetPresence(ushort channelIndex, bool presence) {
			var isInputEnabled = DependencyChecker.IsInputEnabled(channelIndex, NgfcBlindInputHandle.AL_JASBLIND_PRESENCE_ACTIVE.ToString());
			if (!isInputEnabled)
				return isInputEnabled;

			Session.BeginWrite(BlindServiceId);
			var presenceIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcBlindInputHandle.AL_JASBLIND_PRESENCE_ACTIVE.ToString());
			var command = ValueInputCommand;
			var activeDependCom = presence ? 1 : 0;
			var writePayload = RequestUtils.BuildRequestPayload(WriteRequest, WriteObjectValueControl, channelIndex, new byte[] { presenceIndex, command, (byte)activeDependCom });
			var operatin = Builder
				.InvokeFunctionProperty(WritePropertyPartOne, 0x00, writePayload)
				.BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.Write, channelIndex, presenceIndex));
			CommunicationController.Schedule(operatin, Priority.High, ExecutionMode.Insert | ExecutionMode.Exclusive);
			return isInputEnabled;
		}

		/// <summary>
		/// Forwards the caller's height byte unchanged to the sun height input, with no range
		/// check.
		/// </summary>
		public bool SetHeightForSun(ushort channelIndex, byte heightPosition) {
			var isInputEnabled = DependencyChecker.IsInputEnabled(channelIndex, NgfcBlindInputHandle.AL_JASBLIND_SUN_HEIGHT.ToString());
			if (!isInputEnabled)
				return isInputEnabled;

			Session.BeginWrite(BlindServiceId);
			var sunHeightIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcBlindInputHandle.AL_JASBLIND_SUN_HEIGHT.ToString());
			var command = ValueInputCommand;
			var writePayload = RequestUtils.BuildRequestPayload(WriteRequest, WriteObjectValueControl, channelIndex, new byte[] { sunHeightIndex, command, heightPosition });
			var operatin = Builder
				.InvokeFunctionProperty(WritePropertyPartOne, 0x00, writePayload)
				.BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.Write, channelIndex, sunHeightIndex));
			CommunicationController.Schedule(operatin, Priority.High, ExecutionMode.Insert | ExecutionMode.Exclusive);
			return isInputEnabled;
		}

		/// <summary>
		/// Forwards the caller's slat byte unchanged to the sun slat input, with no range check.
		/// </summary>
		public bool SetSlatForSun(ushort channelIndex, byte slatPosition) {
			var isInputEnabled = DependencyChecker.IsInputEnabled(channelIndex, NgfcBlindInputHandle.AL_JASBLIND_SUN_SLAT.ToString());
			if (!isInputEnabled)
				return isInputEnabled;

			Session.BeginWrite(BlindServiceId);
			var sunSlatIndex = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcBlindInputHandle.AL_JASBLIND_SUN_SLAT.ToString());
			var command = ValueInputCommand;
			var writePayload = RequestUtils.BuildRequestPayload(WriteRequest, WriteObjectValueControl, channelIndex, new byte[] { sunSlatIndex, command, slatPosition });
			var operatin = Builder
				.InvokeFunctionProperty(WritePropertyPartOne, 0x00, writePayload)
				.BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.Write, channelIndex, sunSlatIndex));
			CommunicationController.Schedule(operatin, Priority.High, ExecutionMode.Insert | ExecutionMode.Exclusive);
			return isInputEnabled;
		}

		/// <summary>
		/// Reads the RoomTemperture state, whose second selector byte is the value of
		/// StateEnum.CurrentSlatPosition.
		/// </summary>
		public void GetRoomTemperature(ushort channelIndex, Action<byte[]> responseAction) {
			Session.BeginRead(BlindServiceId);
			var state = (byte)StateEnum.RoomTemperture;
			// This second byte is the same value GetSlatPosition sends, so both reads share it and
			// differ only in the first selector and the operation name.
			var readIndex = (byte)StateEnum.CurrentSlatPosition;
			var payload = RequestUtils.BuildRequestPayload(ReadStateRequest, ReadObjectValueControl, channelIndex, new byte[] { state, readIndex });
			var operatin = Builder
				.InvokeFunctionProperty(ReadPropertyPartOne, 0x00, payload, responseAction)
				.BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.ReadState, channelIndex, state));
			CommunicationController.Schedule(operatin);
		}

		/// <summary>
		/// Reads the travel-up time measured by detection, with TravelTimeViaDetection as the
		/// second selector byte.
		/// </summary>
		public void GetTravelTimeUpViaDetection(ushort channelIndex, Action<byte[]> responseAction) {
			Session.BeginRead(BlindServiceId);
			var state = (byte)StateEnum.TravelTimeUpViaDetection;
			var readIndex = (byte)StateEnum.TravelTimeViaDetection;
			var payload = RequestUtils.BuildRequestPayload(ReadStateRequest, ReadObjectValueControl, channelIndex, new byte[] { state, readIndex });
			var operatin = Builder
				.InvokeFunctionProperty(ReadPropertyPartOne, 0x00, payload, responseAction)
				.BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.ReadState, channelIndex, state));
			CommunicationController.Schedule(operatin);
		}

		/// <summary>
		/// Shares its second selector with GetTravelTimeUpViaDetection and differs only in the
		/// first selector byte, so the two operation names also differ.
		/// </summary>
		public void GetTravelTimeDownViaDetection(ushort channelIndex, Action<byte[]> responseAction) {
			Session.BeginRead(BlindServiceId);
			var state = (byte)StateEnum.TravelTimeDownViaDetection;
			var readIndex = (byte)StateEnum.TravelTimeViaDetection;
			var payload = RequestUtils.BuildRequestPayload(ReadStateRequest, ReadObjectValueControl, channelIndex, new byte[] { state, readIndex });
			var operatin = Builder
				.InvokeFunctionProperty(ReadPropertyPartOne, 0x00, payload, responseAction)
				.BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.ReadState, channelIndex, state));
			CommunicationController.Schedule(operatin);
		}

		/// <summary>
		/// Always writes the constant 1 to the up-shading input and takes no value from the caller.
		/// </summary>
		public bool SetWorkingPosition(ushort channelIndex) {
			var isInputEnabled = DependencyChecker.IsInputEnabled(channelIndex, NgfcBlindInputHandle.AL_JASBLIND_UP_SHADING.ToString());
			if (!isInputEnabled)
				return isInputEnabled;

			Session.BeginWrite(BlindServiceId);
			var workingPositionSlat = RequestUtils.GetInputIndexFromChannel(DeviceDescriptionProvider, channelIndex, NgfcBlindInputHandle.AL_JASBLIND_UP_SHADING.ToString());
			var command = ValueInputCommand;
			var slatWorkingEnabled = (byte)1;
			var writePayload = RequestUtils.BuildRequestPayload(WriteRequest, WriteObjectValueControl, channelIndex, new byte[] { workingPositionSlat, command, slatWorkingEnabled });
			var operatin = Builder
				.InvokeFunctionProperty(WritePropertyPartOne, 0x00, writePayload)
				.BuildOperation(OperationNameCreator.CreateChannelOperationName(Command.Write, channelIndex, workingPositionSlat));
			CommunicationController.Schedule(operatin, Priority.High, ExecutionMode.Insert | ExecutionMode.Exclusive);
			return isInputEnabled;
		}

		/// <summary>
		/// Overrides the base hook with the handle names of the blind parameters. Each entry is the
		/// enum member's name from ToString, so renaming a member changes the string looked up. The
		/// list must cover every handle NgfcBlind relies on, or those parameters are never gathered
		/// for it.
		/// </summary>
		public override IEnumerable<string> GetNeddedParameters() {
			return new List<string> {
				NgfcBlindParameterHandle.PID_JASBLIND_OPERATION_MODE.ToString(),
				NgfcBlindParameterHandle.PID_JASBLIND_USE_TEMPLATE.ToString(),
				NgfcBlindParameterHandle.PID_JASBLIND_USE_TEMPLATE_1.ToString(),
				NgfcBlindParameterHandle.PID_JASBLIND_USE_TEMPLATE_2.ToString(),
				NgfcBlindParameterHandle.PID_JASBLIND_USE_TEMPLATE_3.ToString(),
				NgfcBlindParameterHandle.PID_JASBLIND_USE_TEMPLATE_4.ToString(),
				NgfcBlindParameterHandle.PID_JASBLIND_ENABLE_SUN_PROTECTION.ToString(),
				NgfcBlindParameterHandle.PID_JASBLIND_ENABLE_HEATING_COOLING.ToString(),
				NgfcBlindParameterHandle.PID_JASBLIND_ENABLE_OVERHEAT_PROTECTION.ToString(),
				NgfcBlindParameterHandle.PID_JASBLIND_POS_SUN_0.ToString(),
				NgfcBlindParameterHandle.PID_JASBLIND_POS_SUN_1.ToString(),
				NgfcBlindParameterHandle.PID_JASBLIND_SP_SUN_DELAY_1.ToString(),
				NgfcBlindParameterHandle.PID_JASBLIND_SP_SUN_DELAY_0.ToString(),
				NgfcBlindParameterHandle.PID_JASBLIND_DELAY_PRESENCE_1.ToString(),
				NgfcBlindParameterHandle.PID_JASBLIND_DELAY_PRESENCE_0.ToString(),
				NgfcBlindParameterHandle.PID_JASBLIND_POS_HEATING_0.ToString(),
				NgfcBlindParameterHandle.PID_JASBLIND_POS_COOLING_0.ToString(),
				NgfcBlindParameterHandle.PID_JASBLIND_HC_SUN_DELAY_0.ToString(),
				NgfcBlindParameterHandle.PID_JASBLIND_POS_HEATING_1.ToString(),
				NgfcBlindParameterHandle.PID_JASBLIND_POS_COOLING_1.ToString(),
				NgfcBlindParameterHandle.PID_JASBLIND_HC_SUN_DELAY_1.ToString(),
				NgfcBlindParameterHandle.PID_JASBLIND_UPPER_OVERHEAT_LIMIT.ToString(),
				NgfcBlindParameterHandle.PID_JASBLIND_POS_OVERHEAT.ToString(),
				NgfcBlindParameterHandle.PID_JASBLIND_ENABLE_OBJ_LIMIT_TRAVEL_RANGE.ToString(),
				NgfcBlindParameterHandle.PID_JASBLIND_NUMR_OF_SLAT_TURNS.ToString(),
				NgfcBlindParameterHandle.PID_JASBLIND_TOTAL_TURNING_SLATS.ToString(),
				NgfcBlindParameterHandle.PID_JASBLIND_DUR_OF_TOTAL_SLAT_ADJUST.ToString(),
				NgfcBlindParameterHandle.PID_JASBLIND_TRAVEL_TIME_UP.ToString(),
				NgfcBlindParameterHandle.PID_JASBLIND_TRAVEL_TIME_DOWN.ToString(),
				NgfcBlindParameterHandle.PID_JASBLIND_ENABLE_OBJECT_CALIBRATION_TRAVEL.ToString(),
				NgfcBlindParameterHandle.PID_JASBLIND_SECTOR.ToString(),
				NgfcBlindParameterHandle.PID_JASBLIND_ENABLE_SCENES.ToString(),
				NgfcBlindParameterHandle.PID_JASBLIND_LOGIC_CHANNEL.ToString(),
				NgfcBlindParameterHandle.PID_JASBLIND_POS_HEIGHT_1.ToString(),
				NgfcBlindParameterHandle.PID_JASBLIND_POS_HEIGHT_2.ToString(),
				NgfcBlindParameterHandle.PID_JASBLIND_POS_HEIGHT_3.ToString(),
				NgfcBlindParameterHandle.PID_JASBLIND_POS_HEIGHT_4.ToString(),
				NgfcBlindParameterHandle.PID_JASBLIND_POS_HEIGHT_5.ToString(),
				NgfcBlindParameterHandle.PID_JASBLIND_POS_SLAT_1.ToString(),
				NgfcBlindParameterHandle.PID_JASBLIND_POS_SLAT_2.ToString(),
				NgfcBlindParameterHandle.PID_JASBLIND_POS_SLAT_3.ToString(),
				NgfcBlindParameterHandle.PID_JASBLIND_POS_SLAT_4.ToString(),
				NgfcBlindParameterHandle.PID_JASBLIND_POS_SLAT_5.ToString(),
				NgfcBlindParameterHandle.PID_JASBLIND_SELECTED_ALARM_1.ToString(),
				NgfcBlindParameterHandle.PID_JASBLIND_SELECTED_ALARM_2.ToString(),
				NgfcBlindParameterHandle.PID_JASBLIND_SELECTED_ALARM_3.ToString(),
				NgfcBlindParameterHandle.PID_JASBLIND_SELECTED_ALARM_4.ToString(),
				NgfcBlindParameterHandle.PID_JASBLIND_SELECTED_ALARM_5.ToString(),
				NgfcBlindParameterHandle.PID_JASBLIND_SELECTED_ALARM_6.ToString(),
				NgfcBlindParameterHandle.PID_JASBLIND_SELECTED_ALARM_7.ToString(),
				NgfcBlindParameterHandle.PID_JASBLIND_SELECTED_ALARM_8.ToString(),
				NgfcBlindParameterHandle.PID_JASBLIND_USE_SCENE_1.ToString(),
				NgfcBlindParameterHandle.PID_JASBLIND_CYTEZA_SCENE_NO_1.ToString(),
				NgfcBlindParameterHandle.PID_JASBLIND_SCENE_DELAY_1.ToString(),
				NgfcBlindParameterHandle.PID_JASBLIND_USE_SCENE_2.ToString(),              
				NgfcBlindParameterHandle.PID_JASBLIND_CYTEZA_SCENE_NO_2.ToString(),            
				NgfcBlindParameterHandle.PID_JASBLIND_SCENE_DELAY_2.ToString(),             
				NgfcBlindParameterHandle.PID_JASBLIND_USE_SCENE_3.ToString(),              
				NgfcBlindParameterHandle.PID_JASBLIND_CYTEZA_SCENE_NO_3.ToString(),            
				NgfcBlindParameterHandle.PID_JASBLIND_SCENE_DELAY_3.ToString(),             
				NgfcBlindParameterHandle.PID_JASBLIND_USE_SCENE_4.ToString(),              
				NgfcBlindParameterHandle.PID_JASBLIND_CYTEZA_SCENE_NO_4.ToString(),            
				NgfcBlindParameterHandle.PID_JASBLIND_SCENE_DELAY_4.ToString(),             
				NgfcBlindParameterHandle.PID_JASBLIND_USE_SCENE_5.ToString(),              
				NgfcBlindParameterHandle.PID_JASBLIND_CYTEZA_SCENE_NO_5.ToString(),            
				NgfcBlindParameterHandle.PID_JASBLIND_SCENE_DELAY_5.ToString(),             
				NgfcBlindParameterHandle.PID_JASBLIND_USE_SCENE_6.ToString(),              
				NgfcBlindParameterHandle.PID_JASBLIND_CYTEZA_SCENE_NO_6.ToString(),            
				NgfcBlindParameterHandle.PID_JASBLIND_SCENE_DELAY_6.ToString(),             
				NgfcBlindParameterHandle.PID_JASBLIND_USE_SCENE_7.ToString(),              
				NgfcBlindParameterHandle.PID_JASBLIND_CYTEZA_SCENE_NO_7.ToString(),            
				NgfcBlindParameterHandle.PID_JASBLIND_SCENE_DELAY_7.ToString(),             
				NgfcBlindParameterHandle.PID_JASBLIND_USE_SCENE_8.ToString(),              
				NgfcBlindParameterHandle.PID_JASBLIND_CYTEZA_SCENE_NO_8.ToString(),            
				NgfcBlindParameterHandle.PID_JASBLIND_SCENE_DELAY_8.ToString(),             
				NgfcBlindParameterHandle.PID_JASBLIND_USE_SCENE_9.ToString(),              
				NgfcBlindParameterHandle.PID_JASBLIND_CYTEZA_SCENE_NO_9.ToString(),            
				NgfcBlindParameterHandle.PID_JASBLIND_SCENE_DELAY_9.ToString(),             
				NgfcBlindParameterHandle.PID_JASBLIND_USE_SCENE_10.ToString(),             
				NgfcBlindParameterHandle.PID_JASBLIND_CYTEZA_SCENE_NO_10.ToString(),           
				NgfcBlindParameterHandle.PID_JASBLIND_SCENE_DELAY_10.ToString(),            
				NgfcBlindParameterHandle.PID_JASBLIND_USE_SCENE_11.ToString(),             
				NgfcBlindParameterHandle.PID_JASBLIND_CYTEZA_SCENE_NO_11.ToString(),           
				NgfcBlindParameterHandle.PID_JASBLIND_SCENE_DELAY_11.ToString(),            
				NgfcBlindParameterHandle.PID_JASBLIND_USE_SCENE_12.ToString(),             
				NgfcBlindParameterHandle.PID_JASBLIND_CYTEZA_SCENE_NO_12.ToString(),           
				NgfcBlindParameterHandle.PID_JASBLIND_SCENE_DELAY_12.ToString(),            
				NgfcBlindParameterHandle.PID_JASBLIND_USE_SCENE_13.ToString(),             
				NgfcBlindParameterHandle.PID_JASBLIND_CYTEZA_SCENE_NO_13.ToString(),           
				NgfcBlindParameterHandle.PID_JASBLIND_SCENE_DELAY_13.ToString(),            
				NgfcBlindParameterHandle.PID_JASBLIND_USE_SCENE_14.ToString(),             
				NgfcBlindParameterHandle.PID_JASBLIND_CYTEZA_SCENE_NO_14.ToString(),           
				NgfcBlindParameterHandle.PID_JASBLIND_SCENE_DELAY_14.ToString(),            
				NgfcBlindParameterHandle.PID_JASBLIND_USE_SCENE_15.ToString(),             
				NgfcBlindParameterHandle.PID_JASBLIND_CYTEZA_SCENE_NO_15.ToString(),           
				NgfcBlindParameterHandle.PID_JASBLIND_SCENE_DELAY_15.ToString(),            
				NgfcBlindParameterHandle.PID_JASBLIND_USE_SCENE_16.ToString(),             
				NgfcBlindParameterHandle.PID_JASBLIND_CYTEZA_SCENE_NO_16.ToString(),           
				NgfcBlindParameterHandle.PID_JASBLIND_SCENE_DELAY_16.ToString(),    
				NgfcBlindParameterHandle.PID_JASBLIND_ENABLE_CHANNEL_ALARM_1.ToString(),
				NgfcBlindParameterHandle.PID_JASBLIND_ENABLE_CHANNEL_ALARM_2.ToString(),
				NgfcBlindParameterHandle.PID_JASBLIND_ENABLE_FORCED_2BIT.ToString(),	
				NgfcBlindParameterHandle.PID_JASBLIND_TRAVEL_TIME_DETECTION.ToString(),
                NgfcBlindParameterHandle.PID_JASBLIND_SLAT_WORKING_POSITON_ENABLED.ToString()
            };
		}

		/// <summary>
		/// Explicit interface member that forwards directly to the inherited GetChannelName with
		/// the same arguments.
		/// </summary>
		string INgfcBlindService.GetChannelName(ushort channelIndex, string handle) {
			return GetChannelName(channelIndex, handle);
		}

		/// <summary>
		/// Explicit IService member that forwards to the inherited IsSimulatedDevice and adds no
		/// logic of its own.
		/// </summary>
		bool IService.IsSimulatedDevice() {
			return IsSimulatedDevice();
		}
	}
}
