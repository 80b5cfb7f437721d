/*
 * An annotation property identified only by its IRI, which the OWLEntity base stores; ToString
 * prints the type name and then that IRI.
 */
namespace Cyteza.Kim.OWL2Reasoner
{
	using Common.Rfc3987;

	/// <summary>
	/// Represents an owl:AnnotationProperty
	/// </summary>
	internal class OWLAnnotationProperty : OWLEntity, IOWLAnnotationProperty
	{
		public OWLAnnotationProperty(Iri iri) : base(iri)
		{
		}

		public override string ToString()
		{
			return string.Format("{0} {1}", nameof(OWLAnnotationProperty), Iri);
		}
	}
}
