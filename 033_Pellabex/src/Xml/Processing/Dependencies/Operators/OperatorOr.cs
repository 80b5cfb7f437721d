/*
 * Combines two operands with logical or after converting each value with Convert.ToBoolean, so
 * non-zero numbers count as true and null as false. The second value is not converted when the
 * first is true.
 */
using System;
using Pellabex.Xml.Processing.Dependencies.Operands;
using Pellabex.Xml.Processing.Dependencies.Utils;

namespace Pellabex.Xml.Processing.Dependencies.Operators
{
    public class OperatorOr : IOperator
    {
        public OperatorType Type => OperatorType.OperatorOr;
        
        public string NodeName => "operatorOr";

        public int OperandsCount => 2;

        public IOperand Evaluate(params IOperand[] operands)
        {
            OperandsUtil.CheckOperands(operands, OperandsCount, typeof(OperatorOr));

            return new Operand(OperandType.Boolean, Convert.ToBoolean(operands[0].Value) || Convert.ToBoolean(operands[1].Value));
        }
    }
}
