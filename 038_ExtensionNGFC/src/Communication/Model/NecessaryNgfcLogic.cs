/*
 * Pairs a channel index with a function logic mode, casting the raw byte to FunctionLogicMode
 * unchecked, so undefined byte values pass through unchanged.
 */
using Extension.NGFC.Model;

namespace Extension.NGFC.Communication.Model
{
    public class NecessaryNgfcLogic
    {
        public ushort ChannelIndex { get; }

        public FunctionLogicMode FunctionLogicMode { get; }

        public NecessaryNgfcLogic(ushort channelIndex, byte ngfcFunctionLogic)
        {
            ChannelIndex = channelIndex;
            FunctionLogicMode = (FunctionLogicMode)ngfcFunctionLogic;
        }
    }
}
