/*
 * A datatype is both a data range and an entity. It supports equality comparison and can be
 * visited by datatype visitors.
 */
using System;
using Cyteza.Kim.OWL2Reasoner.DataTypes.Visitor;

namespace Cyteza.Kim.OWL2Reasoner
{
    public interface IOWLDatatype : IOWLDataRange, IOWLEntity, IEquatable<IOWLDatatype>
    {
        void Accept(IDatatypeVisitor visitor);
    }
}
