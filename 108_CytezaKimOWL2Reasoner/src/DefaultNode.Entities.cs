/*
 * The rest of DefaultNode: the entities of one node of a hierarchy, that is a set of entities that
 * are equivalent to each other.
 */
using System.Collections;

namespace Cyteza.Kim.OWL2Reasoner
{
	internal abstract partial class DefaultNode<T>
	{
		public ISet<T> Entities => new HashSet<T>(entities);

		public int Size => entities.Count;

		public ISet<T> EntitiesMinusTop => GetEntitiesMinus(TopEntity);

		public ISet<T> EntitiesMinusBottom => GetEntitiesMinus(BottomEntity);

		public bool IsSingleton => entities.Count == 1;

		public bool HasRepresentativeElement => entities.Count > 0;

		/// <summary>The node's entity with the lowest text, so that a node gives the same one each time.</summary>
		public T RepresentativeElement => entities.OrderBy(entity => entity.ToString(), StringComparer.Ordinal).First();

		public bool Contains(T entity) => entities.Contains(entity);

		public ISet<T> GetEntitiesMinus(T entity)
		{
			var result = new HashSet<T>(entities);
			if (entity != null)
				result.Remove(entity);
			return result;
		}

		public IEnumerator<T> GetEnumerator() => entities.GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}
}
