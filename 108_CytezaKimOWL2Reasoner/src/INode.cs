/*
 * A node groups OWL entities into a set with top and bottom markers, a size, a singleton flag and
 * an optional representative element. It can be enumerated directly and queried for membership,
 * with or without given entities.
 */
using System.Collections.Generic;

namespace Cyteza.Kim.OWL2Reasoner
{
    public interface INode<T> : IEnumerable<T> where T : IOWLObject
    {
        bool IsTopNode { get; }
        bool IsBottomNode { get; }
        ISet<T> Entities { get; }
        int Size { get; }
        ISet<T> EntitiesMinusTop { get; }
        ISet<T> EntitiesMinusBottom { get; }
        bool IsSingleton { get; }
        bool HasRepresentativeElement { get; }
        T RepresentativeElement { get; }

        bool Contains(T entity);
        ISet<T> GetEntitiesMinus(T entity);
    }
}
