/*
 * Signals that a topology model is missing; the model name is kept in the public Model field for
 * the handler to report.
 */
using System;

namespace JaldeMex.Omega.Services.CytezaTopology.Exceptions
{
    public class MissingModelTopologyException : Exception
    {
        /// <summary>
        /// Gets the missing model.
        /// </summary>
        public string Model;

        public MissingModelTopologyException(string model)
        {
            Model = model;
        }
    }
}
