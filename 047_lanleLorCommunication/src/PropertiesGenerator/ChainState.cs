/*
 * Lists the steps of an operation chain as flags. Each member's AllowedNextChainStates attribute
 * combines, with bitwise OR, every state that may follow it. Every path ends at Final, which only
 * allows itself. Because each non-zero value is a distinct bit, successor sets combine without
 * overlap.
 */
using System.Xml.Serialization;

namespace lanleLor.Communication.PropertiesGenerator
{
    [System.Flags]
    public enum ChainState
    {
        /// <summary>
        /// None is zero, so it cannot be detected by flag testing. It has to be compared directly.
        /// </summary>
        [AllowedNextChainStates(ChainState.Write | ChainState.Read | ChainState.WriteAndCheckCondition)]
        None = 0,
        [AllowedNextChainStates(ChainState.WriteThenRead | ChainState.WriteAndCheckCondition | ChainState.Final)]
        Write = 2,
        [AllowedNextChainStates(ChainState.WriteThenReadMultiple | ChainState.Final)]
        WriteThenRead = 4,
        [AllowedNextChainStates(ChainState.WriteThenReadMultiple | ChainState.Final)]
        WriteThenReadMultiple = 8,
        [AllowedNextChainStates(ChainState.Read | ChainState.Final)]
        Read = 16,
        [AllowedNextChainStates(ChainState.Read | ChainState.Final)]
        WriteAndCheckCondition = 32,
        [AllowedNextChainStates(ChainState.Final)]
        Final = 256
    }
}
