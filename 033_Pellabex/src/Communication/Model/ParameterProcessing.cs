/*
 * Defines a generic type over IParameter implementations that holds no state or logic.
 */
using Pellabex.Communication.Model.Parameters;

namespace Pellabex.Communication.Model
{
    /// <summary>
    /// Any T that does not implement IParameter is rejected at compile time.
    /// </summary>
    public class ParameterProcessing<T> where T : IParameter
    {
        public ParameterProcessing()
        {
        }
    }
}
