/*
 * Operator types for dependency expressions, plus the operator contract. Codes 0x00 to 0x05
 * compare, 0x06 to 0x09 are logical and 0x0A to 0x0D are bitwise, with NOT last in each of the two
 * latter groups.
 */
using Pellabex.Models;
using System.Xml.Serialization;

namespace Pellabex.Xml.Processing.Dependencies
{
    public enum OperatorType
    {
        OperatorEqual = 0x00,
        OperatorNotEqual = 0x01,
        OperatorGreaterThan = 0x02,
        OperatorLessThan = 0x03,
        OperatorGreaterThanOrEqual = 0x04,
        OperatorLessThanOrEqual = 0x05,
        OperatorAnd = 0x06,
        OperatorOr = 0x07,
        OperatorXOr = 0x08,
        OperatorNot = 0x09,
        OperatorBinaryAnd = 0x0a,
        OperatorBinaryOr = 0x0b,
        OperatorBinaryXOr = 0x0c,
        OperatorBinaryNot = 0x0d,
    }

    public interface IOperator : IDependencyObject
    {
        OperatorType Type { get; }

        int OperandsCount { get; }

        /// <summary>
        /// Takes operands as params and returns an operand, so one result can feed another
        /// operator.
        /// </summary>
        IOperand Evaluate(params IOperand[] operands);
    }
}
