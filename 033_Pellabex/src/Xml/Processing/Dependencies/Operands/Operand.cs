/*
 * Holds one operand of a dependency expression. It is either a literal with its value, or a
 * referenced operand whose Index and ChannelIndex locate a value filled in later.
 */
namespace Pellabex.Xml.Processing.Dependencies.Operands
{
    public class Operand : IOperand
    {
        public OperandType Type { get; set; }
        public object Value { get; set; }
        public string NodeName { get; set; }
        public bool IsReferenced { get; set; }
        public string Index { get; set; }
        public string ChannelIndex { get; set; }

        public Operand()
        {
        }

        public Operand(OperandType operandType, object value)
        {
            Type = operandType;
            Value = value;
        }

        public void SetValue(object value)
        {
            // Only referenced operands accept resolved values, so literals parsed from XML stay
            // fixed.
            if (IsReferenced)
            {
                Value = value;
            }
        }
    }
}
