/*
 * Logical AND for dependency expressions: the operator takes exactly two operands, converts each
 * Value with Convert.ToBoolean and returns a Boolean-typed Operand.
 */
using Pellabex.Xml.Processing.Dependencies.Operands;
using Pellabex.Xml.Processing.Dependencies.Utils;
using System;
using System.Xml;

namespace Pellabex.Xml.Processing.Dependencies.Operators
{
    public class OperatorAnd : IOperator
    {
        public OperatorType Type
        {
            get
            {
                return OperatorType.OperatorAnd;
            }
        }

        public string NodeName
        {
            get
            {
                return "operatorAnd";
            }
        }

        public int OperandsCount
        {
            get
            {
                return 2;
            }
        }

        public IOperand Evaluate(params IOperand[] operands)
        {
            OperandsUtil.CheckOperands(operands, OperandsCount, typeof(OperatorAnd));
            // Because && short-circuits, the second Value is not converted when the first is
            // false. A string such as "yes" makes Convert.ToBoolean throw FormatException.
            return new Operand(OperandType.Boolean, Convert.ToBoolean(operands[0].Value) && Convert.ToBoolean(operands[1].Value));
        }
    }
}
