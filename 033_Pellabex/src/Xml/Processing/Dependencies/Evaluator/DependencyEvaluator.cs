/*
 * Evaluates a dependency expression stored in postfix order using a stack. Operands are pushed,
 * and each operator pops its operands and pushes the operand it returns. The final top of the
 * stack, converted to bool, is the answer.
 */
using System;
using System.Collections.Generic;
using Pellabex.Xml.Processing.Dependencies.Operands;

namespace Pellabex.Xml.Processing.Dependencies.Evaluator
{
    public class DependencyEvaluator : IDependencyEvaluator
    {
        public bool Evaluate(DependencyInfo dependencyInfo)
        {
            Stack<IDependencyObject> evaluationStack = new Stack<IDependencyObject>();

            foreach (IDependencyObject dependencyObject in dependencyInfo.DependencyObjects)
            {
                switch (dependencyObject)
                {
                    case IOperand operand:
                        evaluationStack.Push(operand);
                        break;
                    case IOperator dependencyOperator:
                        HandleOperator(dependencyOperator, evaluationStack);
                        break;
                }
            }

            // An empty list makes Pop throw InvalidOperationException, and anything left below the
            // top is ignored.
            if (!(evaluationStack.Pop() is IOperand result))
            {
                throw new ArgumentException("Result of DependencyEvaluator result is null");
            }

            // A null Value converts to false.
            return Convert.ToBoolean(result.Value);
        }

        private void HandleOperator(IOperator dependencyOperator, Stack<IDependencyObject> evaluationStack)
        {
            int count = dependencyOperator.OperandsCount;

            List<IOperand> operands = new List<IOperand>();

            for (int i = 0; i < count; i++)
            {
                operands.Add((IOperand)evaluationStack.Pop());
            }

            // Pops come out last-first, so reversing restores source order: for [a, b, LessThan]
            // the operator receives [a, b] and computes a < b.
            operands.Reverse();

            evaluationStack.Push(dependencyOperator.Evaluate(operands.ToArray()));
        }
    }
}
