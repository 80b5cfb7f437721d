/*
 * Signals redundant power supplies; it carries no details.
 */
using System;

namespace JaldeMex.Omega.Services.CytezaTopology.Exceptions
{
    public class RedundantPowerSuppliesException : Exception
    {
    }
}
