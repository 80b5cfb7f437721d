/*
 * Declares a safety channel service. It returns names and one NgfcSafety model, builds request
 * sequences per channel, switches an alarm of a given SafetyAlarmType on or off, and reads
 * priority alarm statuses as raw bytes through a callback.
 */
using System;
using System.Collections.Generic;
using Pellabex.Communication.Services.Interfaces;
using Extension.NGFC.Communication.Model;
using lanleLor.Base.Interfaces.Communication;

namespace Extension.NGFC.Communication.Services.Interfaces
{
    public interface INgfcSafetyService : IService
    {
        string GetChannelName(ushort channelIndex, string handle);

        bool IsShortFrames();

        NgfcSafety GetNgfcSafetyParameters();

        IEnumerable<IOperationRequest> GetAllNgfcSafetyParametersOperation(ushort channelIndex);

        IEnumerable<IOperationRequest> GetSafetyNamesOperation(ushort channelIndex);

        bool SetSafetyAlarmStatus(ushort channelIndex, Extension.NGFC.Model.SafetyAlarmType safetyAlarmType, bool activate);

        void GetSafetyPriorityAlarmStatuses(ushort channelIndex, Action<byte[]> responseAction);

        /// <summary>
        /// A settable IsChannelEnabled property sits alongside a SetIsChannelEnabled method, and
        /// both accept a bool.
        /// </summary>
        bool IsChannelEnabled {get; set;}

        void SetIsChannelEnabled(bool isEnabled);
    }
}
