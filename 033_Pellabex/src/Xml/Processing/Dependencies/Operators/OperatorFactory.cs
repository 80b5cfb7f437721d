using Pellabex.Xml.Processing.Dependencies.Utils;
using System;
using System.Xml;

namespace Pellabex.Xml.Processing.Dependencies.Operators
{
    public class OperatorFactory : IOperatorFactory
    {
        public IOperator Create(XmlReader xmlReader)
        {
            if (string.IsNullOrWhiteSpace(xmlReader.Name) || !xmlReader.Name.Contains("operator"))
                return (IOperator)null;
            OperatorType operatorType = DependencyObjectMapper.MapOperatorName(xmlReader.Name);
            return this.GenerateOperator(operatorType);
        }

        private IOperator GenerateOperator(OperatorType operatorType)
        {
            switch (operatorType)
            {
                case OperatorType.OperatorEqual:
                    return (IOperator)new OperatorEqual();
                case OperatorType.OperatorAnd:
                    return (IOperator)new OperatorAnd();
                case OperatorType.OperatorBinaryAnd:
                    return (IOperator)new OperatorBinaryAnd();
                case OperatorType.OperatorBinaryNot:
                    return (IOperator)new OperatorBinaryNot();
                case OperatorType.OperatorBinaryOr:
                    return (IOperator)new OperatorBinaryOr();
                case OperatorType.OperatorBinaryXOr:
                    return (IOperator)new OperatorBinaryXOr();
                case OperatorType.OperatorGreaterThan:
                    return (IOperator)new OperatorGreaterThan();
                case OperatorType.OperatorGreaterThanOrEqual:
                    return (IOperator)new OperatorGreaterThanOrEqual();
                case OperatorType.OperatorLessThan:
                    return (IOperator)new OperatorLessThan();
                case OperatorType.OperatorLessThanOrEqual:
                    return (IOperator)new OperatorLessThanOrEqual();
                case OperatorType.OperatorNot:
                    return (IOperator)new OperatorNot();
                case OperatorType.OperatorNotEqual:
                    return (IOperator)new OperatorNotEqual();
                case OperatorType.OperatorOr:
                    return (IOperator)new OperatorOr();
                case OperatorType.OperatorXOr:
                    return (IOperator)new OperatorXOr();
                default:
                    return (IOperator)null;
            }
        }
    }
}
