/*
 * Negates one operand's value, read through Convert.ToBoolean, and returns the result as a Boolean
 * operand. A null value reads as false and so gives true, while a non-zero number reads as true
 * and gives false.
 */
using System;
using Pellabex.Xml.Processing.Dependencies.Operands;
using Pellabex.Xml.Processing.Dependencies.Utils;

namespace Pellabex.Xml.Processing.Dependencies.Operators
{
    public class OperatorNot : IOperator
    {
        public OperatorType Type => OperatorType.OperatorNot;

        public string NodeName => "operatorNot";

        public int OperandsCount => 1;

        public IOperand Evaluate(params IOperand[] operands)
        {
            OperandsUtil.CheckOperands(operands, OperandsCount, typeof(OperatorNot));

            return new Operand(OperandType.Boolean, !Convert.ToBoolean(operands[0].Value));
        }
    }
}
