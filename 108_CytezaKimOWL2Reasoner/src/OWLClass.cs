/*
 * Models a named class identified by an IRI. At construction it records whether that IRI is the
 * predefined universal class or the empty class. Instances compare and hash only by IRI, so equal
 * classes behave as the same key in sets and dictionaries.
 */
using System;
using Cyteza.Kim.Common.Rfc3987;
using PredefinedVocabularies = Cyteza.Kim.Vocabularies.Predefined.Vocabularies;

namespace Cyteza.Kim.OWL2Reasoner
{
    /// <summary>
    /// Represents an OWL Class.
    /// 
    /// <para>https://www.w3.org/TR/owl2-syntax/#Classes</para>
    /// </summary>
    class OWLClass : OWLEntity, IOWLClass, IEquatable<OWLClass>
	{
		public OWLClass(Iri iri) : base(iri)
		{
			IsOWLThing = Iri == PredefinedVocabularies.Iri(PredefinedVocabularies.OWL2.Thing);
			IsOWLNothing = Iri == PredefinedVocabularies.Iri(PredefinedVocabularies.OWL2.Nothing);
		}

		public bool IsOWLThing { get; }

		public bool IsOWLNothing { get; }

		public override bool Equals(object obj)
		{
			return Equals(obj as OWLClass);
		}

		public bool Equals(OWLClass other)
		{
			if (other != null)
			{
				// The flags are left out of the comparison because they are derived from the IRI.
				return Iri.Equals(other.Iri);
			}
			return false;
		}

		public override int GetHashCode()
		{
			return Iri.GetHashCode();
		}

		public override string ToString()
		{
			return $"{nameof(OWLClass)} {Iri}";
		}
	}
}
