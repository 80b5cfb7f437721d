/*
 * Signals that a power limit was exceeded; it carries no data and no message.
 */
using System;

namespace JaldeMex.Omega.Services.CytezaTopology.Exceptions
{
    public class MaxPowerTopologyException : Exception
    {
    }
}
