/*
 * Signals that no power supply matched; it carries no data.
 */
using System;

namespace JaldeMex.Omega.Services.CytezaTopology.Exceptions
{
    public class NoMatchingPowerSuppliesException : Exception
    {
    }
}
