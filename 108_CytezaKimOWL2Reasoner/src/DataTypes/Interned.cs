/*
 * Pools one IOWLDatatype per Iri, made by DatatypeFactory.CreateDatatype; Lazy builds the pool on
 * first use of Datatypes, once even under concurrent access.
 */
using Cyteza.Kim.Common.Interning;
using Cyteza.Kim.Common.Rfc3987;
using Cyteza.Kim.OWL2Reasoner.DataTypes;

namespace Cyteza.Kim.OWL2Reasoner.DataTypes
{
  internal static class Interned
  {
    private static readonly System.Lazy<IInterning<Iri, IOWLDatatype>> DatatypePool =
      new(() => new InterningDictionary<Iri, IOWLDatatype>(DatatypeFactory.CreateDatatype));

    public static IInterning<Iri, IOWLDatatype> Datatypes => DatatypePool.Value;
  }
}
