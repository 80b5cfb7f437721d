/*
 * Represents a restriction that every value of a data property lies within a data range, passing
 * both to the base constructor to store.
 */
namespace Cyteza.Kim.OWL2Reasoner
{
    /// <summary>
    /// Represents an type of OWL Property Restriction
    /// <para>https://www.w3.org/TR/owl2-syntax/#AllValuesFrom_Restrictions</para>
    /// </summary>
    class OWLDataAllValuesFrom : OWLQuantifiedDataRestriction, IOWLDataAllValuesFrom
    {
        public OWLDataAllValuesFrom(IOWLDataPropertyExpression property, IOWLDataRange filler) : base(property, filler)
        {
        }

        public override string ToString()
        {
            // The text relies on the property expression and filler giving their own descriptions.
            return $"{nameof(OWLDataAllValuesFrom)} {PropertyExpression} {Filler}";
        }
    }
}
