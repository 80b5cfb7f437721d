/*
 * Declares a logic channel service. It builds IOperationRequest sequences for one channel or for
 * the necessary parameters of all channels, returns parsed NgfcLogic and NecessaryNgfcLogic
 * models, and raises ChannelParametersEvent with ReadAllChannelParametersArgs. Twelve numbered
 * thresholds each have InputValue, UpperThreshold and LowerThreshold methods, and the number fixes
 * the value type. Input setters and InputValue changes return bool, while Upper and Lower changes
 * return nothing. Status reads pass raw bytes to a callback.
 */
using System;
using System.Collections.Generic;
using Pellabex.Communication.Responses.Parameters;
using Pellabex.Communication.Services.Interfaces;
using Extension.NGFC.Communication.Model;
using lanleLor.Base.Interfaces.Communication;

namespace Extension.NGFC.Communication.Services.Interfaces
{
    public interface INgfcLogicService : IService
    {
        event EventHandler<ReadAllChannelParametersArgs> ChannelParametersEvent;
        
        /// <summary>
        /// The plural getters take no index and return sequences, while GetNgfcLogicParameters
        /// returns one model for a given channel index.
        /// </summary>
        IEnumerable<NgfcLogic> GetAllNgfcLogicParameters();

        IEnumerable<NecessaryNgfcLogic> GetAllNecessaryNgfcLogicParameters();

        NgfcLogic GetNgfcLogicParameters(ushort channelIndex);
        
        IEnumerable<IOperationRequest> GetAllNgfcLogicParametersOperation(ushort channelIndex);

        IEnumerable<IOperationRequest> GetAllNecessaryNgfcLogicParametersOperation();

        bool HasAllParameters(ushort channelIndex);

        /// <summary>
        /// Both threshold reads deliver raw bytes to responseAction rather than returning a value,
        /// so callers decode them.
        /// </summary>
        void GetUpperThreshold(ushort channelIndex, Action<byte[]> responseAction);
        
        void GetLowerThreshold(ushort channelIndex, Action<byte[]> responseAction);

        bool SetInputA(ushort channelIndex, bool inputA);

        bool SetInputB(ushort channelIndex, bool inputB);

        bool SetInputInvert(ushort channelIndex, bool inputinvert);
        
        /// <summary>
        /// Thresholds 1 and 2 use byte values, limited to 0 to 255. The InputValue change returns
        /// bool, but the matching Upper and Lower changes return void and report nothing back.
        /// </summary>
        bool ChangeThreshold1InputValue(ushort channelIndex, byte inputValue);

        void ChangeThreshold1UpperThreshold(ushort channelIndex, byte inputValue);

        void ChangeThreshold1LowerThreshold(ushort channelIndex, byte inputValue);

        bool ChangeThreshold2InputValue(ushort channelIndex, byte inputValue);

        void ChangeThreshold2UpperThreshold(ushort channelIndex, byte inputValue);

        void ChangeThreshold2LowerThreshold(ushort channelIndex, byte inputValue);

        /// <summary>
        /// Threshold 3 uses ushort values, 0 to 65535.
        /// </summary>
        bool ChangeThreshold3InputValue(ushort channelIndex, ushort inputValue);

        void ChangeThreshold3UpperThreshold(ushort channelIndex, ushort upperThreshold);

        void ChangeThreshold3LowerThreshold(ushort channelIndex, ushort lowerThreshold);

        /// <summary>
        /// Threshold 4 alone passes its values as raw byte arrays, so the caller decides their
        /// encoding and length.
        /// </summary>
        bool ChangeThreshold4InputValue(ushort channelIndex, byte[] inputValueBytes);

        void ChangeThreshold4UpperThreshold(ushort channelIndex, byte[] inputValueBytes);

        void ChangeThreshold4LowerThreshold(ushort channelIndex, byte[] inputValueBytes);

        /// <summary>
        /// Thresholds 5, 6, 7 and 10 take signed int values.
        /// </summary>
        bool ChangeThreshold5InputValue(ushort channelIndex, int inputValue);

        void ChangeThreshold5UpperThreshold(ushort channelIndex, int upperThreshold);

        void ChangeThreshold5LowerThreshold(ushort channelIndex, int lowerThreshold);

        bool ChangeThreshold6InputValue(ushort channelIndex, int inputValue);

        void ChangeThreshold6UpperThreshold(ushort channelIndex, int upperThreshold);

        void ChangeThreshold6LowerThreshold(ushort channelIndex, int lowerThreshold);

        bool ChangeThreshold7InputValue(ushort channelIndex, int inputValue);

        void ChangeThreshold7UpperThreshold(ushort channelIndex, int upperThreshold);

        void ChangeThreshold7LowerThreshold(ushort channelIndex, int lowerThreshold);

        /// <summary>
        /// Thresholds 8 and 9 take Single, a 32-bit float.
        /// </summary>
        bool ChangeThreshold8InputValue(ushort channelIndex, Single inputValue);

        void ChangeThreshold8UpperThreshold(ushort channelIndex, Single upperThreshold);

        void ChangeThreshold8LowerThreshold(ushort channelIndex, Single lowerThreshold);

        bool ChangeThreshold9InputValue(ushort channelIndex, Single inputValue);

        void ChangeThreshold9UpperThreshold(ushort channelIndex, Single upperThreshold);

        void ChangeThreshold9LowerThreshold(ushort channelIndex, Single lowerThreshold);

        bool ChangeThreshold10InputValue(ushort channelIndex, int inputValue);

        void ChangeThreshold10UpperThreshold(ushort channelIndex, int upperThreshold);

        void ChangeThreshold10LowerThreshold(ushort channelIndex, int lowerThreshold);

        /// <summary>
        /// Thresholds 11 and 12 take unsigned uint values, so negative numbers cannot be passed.
        /// </summary>
        bool ChangeThreshold11InputValue(ushort channelIndex, uint inputValue);

        void ChangeThreshold11UpperThreshold(ushort channelIndex, uint upperThreshold);

        void ChangeThreshold11LowerThreshold(ushort channelIndex, uint lowerThreshold);

        bool ChangeThreshold12InputValue(ushort channelIndex, uint inputValue);

        void ChangeThreshold12UpperThreshold(ushort channelIndex, uint upperThreshold);

        void ChangeThreshold12LowerThreshold(ushort channelIndex, uint lowerThreshold);

        /// <summary>
        /// The three status reads take a channel index and return their result as raw bytes through
        /// responseAction.
        /// </summary>
        void GetLogicStatus(ushort channelIndex, Action<byte[]> responseAction);

        void GetLogicInvertStatus(ushort channelIndex, Action<byte[]> responseAction);

        void GetLogicStatusThreshold(ushort channelIndex, Action<byte[]> responseAction);
    }
}
