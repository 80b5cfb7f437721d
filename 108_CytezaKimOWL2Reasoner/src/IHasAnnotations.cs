/*
 * Exposes the annotations attached to an object as an enumerable sequence.
 */
using System.Collections.Generic;

namespace Cyteza.Kim.OWL2Reasoner
{
    public interface IHasAnnotations
    {
        IEnumerable<IOWLAnnotation> Annotations { get; }
    }
}
