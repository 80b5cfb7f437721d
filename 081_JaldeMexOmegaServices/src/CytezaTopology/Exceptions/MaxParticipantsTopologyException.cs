/*
 * Signals that a participant limit was exceeded. It carries the kind of limit and its number so
 * the handler can build the message, and it sets no exception message itself.
 */
using System;

namespace JaldeMex.Omega.Services.CytezaTopology.Exceptions
{
    public class MaxParticipantsTopologyException : Exception
    {
        public MaxParticipantsLimitType LimitType { get; private set; }
        public int Limit { get; private set; }

        public MaxParticipantsTopologyException(MaxParticipantsLimitType limitType, int limit)
        {
            LimitType = limitType;
            Limit = limit;
        }
    }
}
