/*
 * Declares the per-channel contract for NGFC shutters: building operation requests for parameters
 * and names, querying status values, and sending movement, scene, sun and forced-operation
 * commands. Queries that take an Action<byte[]> return nothing, so their raw response bytes are
 * only available inside that callback, and the caller must parse them. The two ReadAll methods
 * take no callback and return nothing. The two events, with ushort and byte payloads, are the only
 * members declared that can carry such results.
 */
using System;
using System.Collections.Generic;
using Pellabex.Communication;
using Pellabex.Communication.Services.Events;
using Pellabex.Communication.Services.Interfaces;
using Extension.NGFC.Communication.Model;
using lanleLor.Base.Interfaces.Communication;

namespace Extension.NGFC.Communication.Services.Interfaces
{
    /// <summary>
    /// INgfcShutterService interface is designed to perform NGFCs shutter specific functionality.
    /// </summary>
    public interface INgfcShutterService : IService
    {
        /// <summary>Gets triggered when shutters read all shutters position</summary>
        event EventHandler<CommunicationEvent<ushort>> ReadAllShuttersPositionEvent;

        /// <summary>Gets triggered when shutters read all shutters blinds slat position of operation event.</summary>
        event EventHandler<CommunicationEvent<byte>> ReadAllSlatusesOfOperationEvent;

        /// <summary>
        /// Unlike the other channel queries, this returns its result directly rather than through a
        /// callback or an operation list.
        /// </summary>
        string GetChannelName(ushort channelIndex, string handle);

        /// <summary>
        /// Returns the channel's parameter model synchronously, whereas
        /// GetAllNgfcShutterParametersOperation only yields requests for that channel.
        /// </summary>
        NgfcShutter GetNgfcShutterParameters(ushort channel);

        IEnumerable<IOperationRequest> GetAllNgfcShutterParametersOperation(ushort channel);

        IEnumerable<IOperationRequest> GetReadChannelNameOperation(ushort channelIndex);

        IEnumerable<IOperationRequest> GetShutterNamesOperation(ushort channelIndex);

        void GetExposedInternalValues(ushort channelIndex, Action<byte[]> responseAction);

        /// <summary>
        /// Takes no channel and no callback, so results can only surface outside this call, for
        /// example through ReadAllSlatusesOfOperationEvent.
        /// </summary>
        void ReadShutterAllSlatusesOfOperation();

        void GetStatusOfOperation(ushort channelIndex, Action<byte[]> responseAction);

        void GetLimitIsActive(ushort channelIndex, Action<byte[]> responseAction);

        void ReadAllShuttersPosition();

        void GetShutterPosition(ushort channelIndex, Action<byte[]> responseAction);

        void GetSunProtectionStatuses(ushort channelIndex, Action<byte[]> responseAction);

        void GetSunProtectionStatusesBytes(ushort channelIndex, Action<byte[]> responseAction);

        void GetScenesPosition(ushort channelIndex, Action<byte[]> responseAction);

        void GetSafetyAlarmsStatus(ushort channelIndex, Action<byte[]> responseAction);

        bool MoveUp(ushort channelIndex);

        bool MoveDown(ushort channelIndex);

        bool StepUp(ushort channelIndex);

        bool StepDown(ushort channelIndex);

        bool Stop(ushort channelIndex);

        bool TriggerReferenceTravel(ushort channelIndex);

        bool TriggerCalibrationTravel(ushort channelIndex);

        /// <summary>
        /// The position is a byte, so any value from 0 to 255 can be passed; the interface sets no
        /// narrower range.
        /// </summary>
        bool MoveToHeightPosition(ushort channelIndex, byte heightPosition);

        bool MoveToSlatPosition(ushort channelIndex, byte slatPosition);

        bool LimitTravelRange(ushort channelIndex, bool limitTravel);

        bool MoveUpLimited(ushort channelIndex);

        bool MoveDownLimited(ushort channelIndex);

        bool RecallScene(ushort channelIndex, byte sceneNumber);

        bool StoreScene(ushort channelIndex, byte sceneNumber);

        /// <summary>
        /// ForcedOperationMode.None and Unknown are aliases of Deactivated and all equal zero, so
        /// an implementation cannot tell them apart.
        /// </summary>
        bool Set1BitForcedOperation(ushort channelIndex, bool isForcedOperation, global::Extension.NGFC.Model.Shutter.ForcedOperationMode forcedOperationMode);

        bool Set2BitForcedOperation(ushort channelIndex, bool bit1, bool bit2, global::Extension.NGFC.Model.Shutter.ForcedOperationMode forcedOperationMode);

        bool SetAutomaticControl(ushort channelIndex, bool automaticControl);

        bool SetDirectControl(ushort channelIndex, bool directControl);

        bool SetAutomaticBlocked(ushort channelIndex, bool directControl);

        bool SetSun(ushort channelIndex, bool sun);

        bool SetPresence(ushort channelIndex, bool presence);

        /// <summary>
        /// Takes a byte like MoveToHeightPosition, so the same 0 to 255 range applies here and to
        /// SetSlatForSun.
        /// </summary>
        bool SetHeightForSun(ushort channelIndex, byte heightPosition);

        bool SetSlatForSun(ushort channelIndex, byte slatPosition);

        void GetRoomTemperature(ushort channelIndex, Action<byte[]> responseAction);

        void GetTravelTimeUpViaDetection(ushort channelIndex, Action<byte[]> responseAction);

        void GetTravelTimeDownViaDetection(ushort channelIndex, Action<byte[]> responseAction);

        bool SetWorkingPosition(ushort channelIndex);
    }
}
