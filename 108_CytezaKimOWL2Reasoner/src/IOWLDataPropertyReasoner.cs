/*
 * Reasoner contract that returns the sub- and super-properties of a data property expression. The
 * direct flag defaults to false when it is omitted.
 */
using System.Collections.Generic;

namespace Cyteza.Kim.OWL2Reasoner
{
    public interface IOWLDataPropertyReasoner
    {
        IEnumerable<IOWLDataProperty> GetSubDataProperties(IOWLDataPropertyExpression pe, bool direct = false);
        IEnumerable<IOWLDataProperty> GetSuperDataProperties(IOWLDataPropertyExpression pe, bool direct = false);
    }
}
