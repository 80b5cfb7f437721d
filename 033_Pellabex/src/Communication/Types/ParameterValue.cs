using Pellabex.Communication.Model.Parameters;

namespace Pellabex.Communication.Types
{
    /// <summary>
    /// A parameter value read from a channel.
    /// </summary>
    public class ParameterValue : IParameter
    {
        public ParameterValue(ushort index, object value)
        {
            Index = index;
            Value = value;
        }

        public ushort Index { get; }

        public object Value { get; }
    }
}
