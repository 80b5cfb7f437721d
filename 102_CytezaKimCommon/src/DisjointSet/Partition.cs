namespace Cyteza.Kim.Common.DisjointSet
{
	/// <summary>
	/// One element's place in a disjoint-set forest.
	/// </summary>
	public interface INode<T>
	{
		T Value { get; }
	}

	/// <summary>
	/// Disjoint sets of elements that can be merged (union-find).
	/// </summary>
	public interface IUnionFind<T>
	{
		INode<T> MakeSet(T element);

		bool TryGetNode(T element, out INode<T> node);

		INode<T> Find(INode<T> node);

		void Union(INode<T> first, INode<T> second);

		IEnumerable<ISet<T>> GetSets();

		ICollection<ISet<T>> GetSetsExcluding(IEnumerable<T> elements);
	}

	/// <summary>
	/// Union-find with path compression and union by rank.
	/// </summary>
	public class Partition<T> : IUnionFind<T>
	{
		private readonly Dictionary<T, Node> nodes = new();

		public INode<T> MakeSet(T element)
		{
			if (!nodes.TryGetValue(element, out var node))
			{
				node = new Node(element);
				nodes.Add(element, node);
			}
			return node;
		}

		public bool TryGetNode(T element, out INode<T> node)
		{
			var found = nodes.TryGetValue(element, out var n);
			node = n;
			return found;
		}

		public INode<T> Find(INode<T> node) => Root((Node)node);

		public void Union(INode<T> first, INode<T> second)
		{
			var a = Root((Node)first);
			var b = Root((Node)second);
			if (ReferenceEquals(a, b))
				return;
			if (a.Rank < b.Rank)
				(a, b) = (b, a);
			b.Parent = a;
			if (a.Rank == b.Rank)
				a.Rank++;
		}

		public IEnumerable<ISet<T>> GetSets()
		{
			return nodes.Values
				.GroupBy(Root)
				.Select(group => (ISet<T>)new HashSet<T>(group.Select(n => n.Value)))
				.ToList();
		}

		public ICollection<ISet<T>> GetSetsExcluding(IEnumerable<T> elements)
		{
			var excluded = new HashSet<T>(elements);
			return GetSets().Where(set => !set.Overlaps(excluded)).ToList();
		}

		private static Node Root(Node node)
		{
			var root = node;
			while (root.Parent != null)
				root = root.Parent;
			while (node.Parent != null)
			{
				var next = node.Parent;
				node.Parent = root;
				node = next;
			}
			return root;
		}

		private sealed class Node : INode<T>
		{
			public Node(T value)
			{
				Value = value;
			}

			public T Value { get; }

			public Node Parent { get; set; }

			public int Rank { get; set; }
		}
	}
}
