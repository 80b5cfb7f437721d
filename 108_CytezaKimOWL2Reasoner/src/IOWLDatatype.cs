using System;
using Cyteza.Kim.OWL2Reasoner.DataTypes.Visitor;

namespace Cyteza.Kim.OWL2Reasoner
{
    public interface IOWLDatatype : IOWLDataRange, IEquatable<IOWLDatatype>
    {
        void Accept(IDatatypeVisitor visitor);
    }
}
