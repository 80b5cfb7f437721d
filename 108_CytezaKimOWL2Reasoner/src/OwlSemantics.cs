/*
 * Each restriction type passes its property and filler unchanged to a quantified base, which
 * exposes them as PropertyExpression and Filler, and adds only its own interface and printed name.
 */
namespace Cyteza.Kim.OWL2Reasoner
{
    #region OWL2 Semantic relations

    internal class OWLDataSomeValuesFrom : OWLQuantifiedDataRestriction, IOWLDataSomeValuesFrom
    {
        /// <summary>
        /// Takes a data range as filler, where the object restrictions take a class expression.
        /// </summary>
        public OWLDataSomeValuesFrom(IOWLDataPropertyExpression property, IOWLDataRange filler)
            : base(property, filler)
        {
        }

        /// <summary>
        /// string.Format joins the parts with single spaces and writes a null property or filler as
        /// empty text.
        /// </summary>
        public override string ToString()
            => string.Format("{0} {1} {2}", "OWLDataSomeValuesFrom",
                PropertyExpression, Filler);
    }

    /// <summary>
    /// Shares its base with OWLObjectSomeValuesFrom; only the interface and printed name differ.
    /// </summary>
    internal class OWLObjectAllValuesFrom : OWLQuantifiedObjectRestriction, IOWLObjectAllValuesFrom
    {
        public OWLObjectAllValuesFrom(IOWLObjectPropertyExpression property, IOWLClassExpression filler)
            : base(property, filler)
        {
        }

        public override string ToString()
            => string.Format("{0} {1} {2}", "OWLObjectAllValuesFrom",
                PropertyExpression, Filler);
    }

    internal class OWLObjectSomeValuesFrom : OWLQuantifiedObjectRestriction, IOWLObjectSomeValuesFrom
    {
        public OWLObjectSomeValuesFrom(IOWLObjectPropertyExpression property, IOWLClassExpression filler)
            : base(property, filler)
        {
        }

        public override string ToString()
            => string.Format("{0} {1} {2}", "OWLObjectSomeValuesFrom",
                PropertyExpression, Filler);
    }

    #endregion
}
