/*
 * Declares a blind channel service with five kinds of members. Some build IOperationRequest
 * sequences for names and parameters, and one returns a parsed NgfcBlind model. Single-value
 * queries hand raw byte arrays to a callback supplied by the caller. Movement, scene and control
 * commands each return a bool. Three ReadAll methods take no arguments and return nothing, and the
 * three events have matching names: the two position events carry CommunicationEvent of ushort and
 * the operation-status event carries CommunicationEvent of byte.
 */
using System;
using System.Collections.Generic;
using Pellabex.Communication.Responses.Parameters;
using Pellabex.Communication.Services.Interfaces;
using Extension.NGFC.Communication.Model;
using lanleLor.Base.Interfaces.Communication;

namespace Extension.NGFC.Communication.Services.Interfaces
{
    public interface INgfcBlindService : IService
    {
        string GetChannelName(ushort channelIndex, string handle);

        NgfcBlind GetNgfcBlindParameters(ushort channel);

        event EventHandler<Pellabex.Communication.Services.Events.CommunicationEvent<ushort>> ReadAllBlindsPositionEvent;

        event EventHandler<Pellabex.Communication.Services.Events.CommunicationEvent<ushort>> ReadAllSlatsPositionEvent;

        event EventHandler<Pellabex.Communication.Services.Events.CommunicationEvent<byte>> ReadAllSlatusesOfOperationEvent;

        /// <summary>
        /// These Operation methods return IOperationRequest objects rather than data, while
        /// GetChannelName and GetNgfcBlindParameters are the members that hand back values.
        /// </summary>
        IEnumerable<IOperationRequest> GetReadChannelNameOperation(ushort channelIndex);

        IEnumerable<IOperationRequest> GetAllNgfcBlindParametersOperation(ushort channel);

        IEnumerable<IOperationRequest> GetBlindNamesOperation(ushort channelIndex);

        /// <summary>
        /// As with every void Get method here, the answer arrives as a raw byte array passed to
        /// responseAction instead of a return value, so decoding those bytes falls to the caller.
        /// </summary>
        void GetExposedInternalValues(ushort channelIndex, Action<byte[]> responseAction);

        /// <summary>
        /// Its name pairs it with ReadAllSlatusesOfOperationEvent, whose payload is typed byte,
        /// while the two position events carry ushort.
        /// </summary>
        void ReadBlindAllSlatusesOfOperation();

        void GetStatusOfOperation(ushort channelIndex, Action<byte[]> responseAction);
        
        void GetLimitIsActive(ushort channelIndex, Action<byte[]> responseAction);

        void ReadAllSlatsPosition();

        void GetSlatPosition(ushort channelIndex, Action<byte[]> responseAction);
        
        void ReadAllBlindsPosition();

        void GetBlindPosition(ushort channelIndex, Action<byte[]> responseAction);
        
        void GetSunProtectionStatuses(ushort channelIndex, Action<byte[]> responseAction);

        /// <summary>
        /// Has the same signature as GetSunProtectionStatuses, a channel index plus a byte-array
        /// callback, and differs from it only by name.
        /// </summary>
        void GetSunProtectionStatusesBytes(ushort channelIndex, Action<byte[]> responseAction);

        void GetScenesPosition(ushort channelIndex, Action<byte[]> responseAction);

        void GetSunProtectionSlatAndHeightPosition(ushort channelIndex, Action<byte[]> responseAction);
        
        void GetSafetyAlarmsStatus(ushort channelIndex, Action<byte[]> responseAction);
        
        /// <summary>
        /// Commands return a bool and take no callback, so unlike the Get methods no response bytes
        /// reach the caller through them.
        /// </summary>
        bool MoveUp(ushort channelIndex);

        bool MoveDown(ushort channelIndex);

        bool StepUp(ushort channelIndex);

        bool StepDown(ushort channelIndex);

        bool Stop(ushort channelIndex);

        bool TriggerReferenceTravel(ushort channelIndex);
        
        bool TriggerCalibrationTravel(ushort channelIndex);

        /// <summary>
        /// Height and slat targets are single bytes, so each position is limited to 0 to 255.
        /// </summary>
        bool MoveToHeightPosition(ushort channelIndex, byte heightPosition);

        bool MoveToSlatPosition(ushort channelIndex, byte slatPosition);

        bool LimitTravelRange(ushort channelIndex, bool limitTravel);

        bool MoveUpLimited(ushort channelIndex);

        bool MoveDownLimited(ushort channelIndex);

        bool RecallScene(ushort channelIndex, byte sceneNumber);

        bool StoreScene(ushort channelIndex, byte sceneNumber);

        /// <summary>
        /// The 1-bit form takes one flag and the 2-bit form two, and both also take a
        /// ForcedOperationMode from Extension.NGFC.Model.Shutter.
        /// </summary>
        bool Set1BitForcedOperation(ushort channelIndex, bool isForcedOperation, Extension.NGFC.Model.Shutter.ForcedOperationMode forcedOperationMode);

        bool Set2BitForcedOperation(ushort channelIndex, bool bit1, bool bit2, Extension.NGFC.Model.Shutter.ForcedOperationMode forcedOperationMode);

        bool SetAutomaticControl(ushort channelIndex, bool automaticControl);

        bool SetDirectControl(ushort channelIndex, bool directControl);

        bool SetAutomaticBlocked(ushort channelIndex, bool directControl);

        bool SetSun(ushort channelIndex, bool sun);

        bool SetPresence(ushort channelIndex, bool presence);

        bool SetHeightForSun(ushort channelIndex, byte heightPosition);

        bool SetSlatForSun(ushort channelIndex, byte slatPosition);

        void GetRoomTemperature(ushort channelIndex, Action<byte[]> responseAction);

        void GetTravelTimeUpViaDetection(ushort channelIndex, Action<byte[]> responseAction);

        void GetTravelTimeDownViaDetection(ushort channelIndex, Action<byte[]> responseAction);

        bool SetWorkingPosition(ushort channelIndex);
    }
}
