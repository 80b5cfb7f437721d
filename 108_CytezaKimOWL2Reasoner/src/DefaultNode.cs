/*
 * Keeps a set of entities and reports whether it contains the subclass's designated top or bottom
 * entity. Every constructor adds through one null-rejecting path, and duplicates collapse in the
 * HashSet.
 */
namespace Cyteza.Kim.OWL2Reasoner
{
	using System;
	using System.Collections.Generic;

	internal abstract partial class DefaultNode<T> : INode<T> where T : IOWLObject
	{
		protected abstract T TopEntity { get; }
		protected abstract T BottomEntity { get; }

		readonly HashSet<T> entities = new HashSet<T>();

		protected DefaultNode()
		{
		}

		protected DefaultNode(T entity)
		{
			AddEntity(entity);
		}

		protected DefaultNode(IEnumerable<T> entities)
		{
			foreach (var entity in entities)
			{
				AddEntity(entity);
			}
		}

		/// <summary>
		/// A null TopEntity makes this false without probing the set; IsBottomNode does the same
		/// for BottomEntity.
		/// </summary>
		public bool IsTopNode => TopEntity != null && entities.Contains(TopEntity);

		public bool IsBottomNode => BottomEntity != null && entities.Contains(BottomEntity);

		private void AddEntity(T entity)
		{
			if (entity == null)
			{
				throw new ArgumentNullException(nameof(entity));
			}

			entities.Add(entity);
		}
	}
}
