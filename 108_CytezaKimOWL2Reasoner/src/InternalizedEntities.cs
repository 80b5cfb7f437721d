namespace Cyteza.Kim.OWL2Reasoner
{
	using static Vocabularies.Predefined.Vocabularies;

	/// <summary>
	/// Convenient static holder for entities that are created and as a standard for the OWL API
	/// </summary>
	internal static class InternalizedEntities
	{
		// Entities as wrappers for the top/bottom entities
		public static readonly IOWLClass OWLThing = new OWLClass(Vocabularies.Predefined.Vocabularies.Iri(OWL2.Thing));
		public static readonly IOWLClass OWLNothing = new OWLClass(Vocabularies.Predefined.Vocabularies.Iri(OWL2.Nothing));

		public static readonly IOWLObjectProperty OWLTopObjectProperty = new OWLObjectProperty(Vocabularies.Predefined.Vocabularies.Iri(OWL2.topObjectProperty));
		public static readonly IOWLObjectProperty OWLBottomObjectProperty = new OWLObjectProperty(Vocabularies.Predefined.Vocabularies.Iri(OWL2.bottomObjectProperty));

		public static readonly IOWLDataProperty OWLTopDataProperty = new OWLDataProperty(Vocabularies.Predefined.Vocabularies.Iri(OWL2.topDataProperty));
		public static readonly IOWLDataProperty OWLBottomDataProperty = new OWLDataProperty(Vocabularies.Predefined.Vocabularies.Iri(OWL2.bottomDataProperty));
	}
}
