/*
 * Base for axioms: holds the annotations given at construction and rejects null, so callers with
 * no annotations must pass an empty sequence.
 */
namespace Cyteza.Kim.OWL2Reasoner
{
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// Base OWLAxiom implementation for OWL 2.
	/// </summary>
	internal abstract class OWLAxiom : OWLObject, IOWLAxiom
	{
		protected OWLAxiom(IEnumerable<IOWLAnnotation> annotations)
		{
			Annotations = annotations ?? throw new ArgumentNullException(nameof(annotations));
		}

		public IEnumerable<IOWLAnnotation> Annotations { get; }
	}
}
