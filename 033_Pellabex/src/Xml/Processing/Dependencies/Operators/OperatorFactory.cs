/*
 * Builds an operator object from the current XML node name. Create rejects blank names and names
 * that do not contain the lower-case text "operator". It then maps the name to an OperatorType
 * through DependencyObjectMapper.MapOperatorName, and GenerateOperator returns a new instance for
 * that type. Each call allocates a fresh operator, so no operator instance is shared between
 * nodes.
 */
using Pellabex.Xml.Processing.Dependencies.Utils;
using System;
using System.Xml;

namespace Pellabex.Xml.Processing.Dependencies.Operators
{
    public class OperatorFactory : IOperatorFactory
    {
        public IOperator Create(XmlReader xmlReader)
        {
            // string.Contains is ordinal and case-sensitive, so "OperatorEqual" returns null here
            // while "operatorEqual" passes. Only Name is read, so the reader's position does not
            // change.
            if (string.IsNullOrWhiteSpace(xmlReader.Name) || !xmlReader.Name.Contains("operator"))
                return null;
            OperatorType operatorType = DependencyObjectMapper.MapOperatorName(xmlReader.Name);
            return this.GenerateOperator(operatorType);
        }

        private IOperator GenerateOperator(OperatorType operatorType)
        {
            switch (operatorType)
            {
                case OperatorType.OperatorEqual:
                    return new OperatorEqual();
                case OperatorType.OperatorAnd:
                    return new OperatorAnd();
                case OperatorType.OperatorBinaryAnd:
                    return new OperatorBinaryAnd();
                case OperatorType.OperatorBinaryNot:
                    return new OperatorBinaryNot();
                case OperatorType.OperatorBinaryOr:
                    return new OperatorBinaryOr();
                case OperatorType.OperatorBinaryXOr:
                    return new OperatorBinaryXOr();
                case OperatorType.OperatorGreaterThan:
                    return new OperatorGreaterThan();
                case OperatorType.OperatorGreaterThanOrEqual:
                    return new OperatorGreaterThanOrEqual();
                case OperatorType.OperatorLessThan:
                    return new OperatorLessThan();
                case OperatorType.OperatorLessThanOrEqual:
                    return new OperatorLessThanOrEqual();
                case OperatorType.OperatorNot:
                    return new OperatorNot();
                case OperatorType.OperatorNotEqual:
                    return new OperatorNotEqual();
                case OperatorType.OperatorOr:
                    return new OperatorOr();
                case OperatorType.OperatorXOr:
                    return new OperatorXOr();
                // An OperatorType with no case here gives null, the same result as a name rejected
                // in Create.
                default:
                    return null;
            }
        }
    }
}
