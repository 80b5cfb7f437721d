/*
 * Attribute for ChainState enum values that holds the flag set of states NextState allows to
 * follow that value.
 */
using System;

namespace lanleLor.Communication.PropertiesGenerator
{
    [AttributeUsage(AttributeTargets.Field)]
    public class AllowedNextChainStates : Attribute
    {
        public AllowedNextChainStates(ChainState nextChainStates)
        {
            NextChainStates = nextChainStates;
        }

        public ChainState NextChainStates { get; private set; }
    }
}
