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
    /// INgfcSwitchService interface is designed to perform NGFC switch specific functionality.
    /// </summary>
    public interface INgfcSwitchService : IService
    {
        /// <summary>Gets triggered when switchs channel read all ventilation flap status event.</summary>
        event EventHandler<CommunicationEvent<byte>> ReadAllVentilationFlapStatusEvent;

        /// <summary>Gets triggered when switches read all security activity masks.</summary>
        event EventHandler<CommunicationEvent<byte>> ReadAllSecurityActivityMasksEvent;

        string GetChannelName(ushort channelIndex, string handle);

        bool IsShortFrames();

        /// <summary>Gets the NGFC switch parameters.</summary>
        /// <param name="channel">The channel.</param>
        /// <returns>A NGFC switch of requested channel.</returns>
        NgfcSwitch GetNgfcSwitchParameters(ushort channel);

        IEnumerable<IOperationRequest> GetAllNgfcSwitchParametersOperation(ushort channel);

        IEnumerable<IOperationRequest> GetReadChannelNameOperation(ushort channelIndex);

        IEnumerable<IOperationRequest> GetSwitchNamesOperation(ushort channelIndex);

        void ReadAllSecurityActivityMasks();

        void GetSafetyAlarmsStatus(ushort channelIndex, Action<byte[]> responseAction);

        void ReadAllVentilationFlapStatus();

        void GetVentilationFlapStatus(ushort channelIndex, Action<byte[]> responseAction);

        bool SetVentilationFlap(ushort channelIndex, bool ventilationFlapOn);

        bool Set2BitForcedOperation(ushort channelIndex, bool bit1, bool bit2);
    }
}
