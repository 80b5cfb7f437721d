namespace Cyteza.Kim.Common.LogicalCombinationOf
{
	/// <summary>
	/// Elements combined by and/or, such as the classes a property's values must belong to. Two
	/// combinations are equal when they combine equal elements the same way (operands as sets).
	/// </summary>
	public abstract class LogicalCombinationOf<T> : IEquatable<LogicalCombinationOf<T>>
	{
		/// <summary>Whether elements that all hold (such as all classes of one value) satisfy the combination.</summary>
		public abstract bool IsSatisfiedWith(IEnumerable<T> elements);

		/// <summary>
		/// The combination narrowed to the elements that <paramref name="keep"/> accepts; an element it
		/// does not accept gives way to <paramref name="replacement"/> when that one is accepted.
		/// </summary>
		/// <returns>The narrowed combination, or null when nothing is left.</returns>
		public abstract LogicalCombinationOf<T> Filter(Func<T, bool> keep, T replacement);

		/// <summary>The same combination with each element replaced by what <paramref name="transform"/> makes of it.</summary>
		public abstract LogicalCombinationOf<TResult> Transform<TResult>(Func<SingleElement<T>, LogicalCombinationOf<TResult>> transform);

		public abstract bool Equals(LogicalCombinationOf<T> other);

		public override bool Equals(object obj) => Equals(obj as LogicalCombinationOf<T>);

		public abstract override int GetHashCode();

		/// <summary>
		/// Merges nested ands into their and and nested ors into their or, and unwraps an and or or
		/// that holds only one operand.
		/// </summary>
		public static LogicalCombinationOf<T> Flatten(LogicalCombinationOf<T> combination)
		{
			switch (combination)
			{
				case AndLogicalCombinationOf<T> and:
				{
					var operands = and.Operands.Select(Flatten)
						.SelectMany(o => o is AndLogicalCombinationOf<T> inner ? inner.Operands : new[] { o })
						.Where(o => o is not Undefined<T>)
						.Distinct()
						.ToList();
					return operands.Count switch
					{
						0 => new Undefined<T>(),
						1 => operands[0],
						_ => new AndLogicalCombinationOf<T>(operands),
					};
				}
				case OrLogicalCombinationOf<T> or:
				{
					var operands = or.Operands.Select(Flatten)
						.SelectMany(o => o is OrLogicalCombinationOf<T> inner ? inner.Operands : new[] { o })
						.Distinct()
						.ToList();
					if (operands.Any(o => o is Undefined<T>))
						return new Undefined<T>();
					return operands.Count == 1 ? operands[0] : new OrLogicalCombinationOf<T>(operands);
				}
				default:
					return combination;
			}
		}
	}

	public sealed class SingleElement<T> : LogicalCombinationOf<T>
	{
		public SingleElement(T element)
		{
			Element = element;
		}

		public T Element { get; }

		public override bool IsSatisfiedWith(IEnumerable<T> elements) => elements.Contains(Element);

		public override LogicalCombinationOf<T> Filter(Func<T, bool> keep, T replacement)
		{
			if (keep(Element))
				return this;
			return keep(replacement) ? new SingleElement<T>(replacement) : null;
		}

		public override LogicalCombinationOf<TResult> Transform<TResult>(Func<SingleElement<T>, LogicalCombinationOf<TResult>> transform) => transform(this);

		public override bool Equals(LogicalCombinationOf<T> other) =>
			other is SingleElement<T> single && EqualityComparer<T>.Default.Equals(Element, single.Element);

		public override int GetHashCode() => Element?.GetHashCode() ?? 0;

		public override string ToString() => Element?.ToString() ?? string.Empty;
	}

	/// <summary>And or or over operands.</summary>
	public abstract class NaryLogicalCombinationOf<T> : LogicalCombinationOf<T>
	{
		protected NaryLogicalCombinationOf(IEnumerable<LogicalCombinationOf<T>> operands)
		{
			Operands = operands?.ToList() ?? throw new ArgumentNullException(nameof(operands));
		}

		public IReadOnlyCollection<LogicalCombinationOf<T>> Operands { get; }

		protected abstract string Connective { get; }

		protected abstract NaryLogicalCombinationOf<TResult> Create<TResult>(IEnumerable<LogicalCombinationOf<TResult>> operands);

		public override LogicalCombinationOf<T> Filter(Func<T, bool> keep, T replacement)
		{
			var operands = Operands.Select(o => o.Filter(keep, replacement)).Where(o => o != null).ToList();
			return operands.Count == 0 ? null : Flatten(Create(operands));
		}

		public override LogicalCombinationOf<TResult> Transform<TResult>(Func<SingleElement<T>, LogicalCombinationOf<TResult>> transform) =>
			Create(Operands.Select(o => o.Transform(transform)));

		public override bool Equals(LogicalCombinationOf<T> other) =>
			other is NaryLogicalCombinationOf<T> nary && nary.GetType() == GetType()
			&& nary.Operands.Count == Operands.Count && new HashSet<LogicalCombinationOf<T>>(Operands).SetEquals(nary.Operands);

		public override int GetHashCode() => Operands.Aggregate(GetType().GetHashCode(), (hash, o) => hash ^ o.GetHashCode());

		public override string ToString() => "(" + string.Join($" {Connective} ", Operands) + ")";
	}

	public sealed class AndLogicalCombinationOf<T> : NaryLogicalCombinationOf<T>
	{
		public AndLogicalCombinationOf(IEnumerable<LogicalCombinationOf<T>> operands) : base(operands)
		{
		}

		protected override string Connective => "and";

		public override bool IsSatisfiedWith(IEnumerable<T> elements)
		{
			var list = elements.ToList();
			return Operands.All(o => o.IsSatisfiedWith(list));
		}

		protected override NaryLogicalCombinationOf<TResult> Create<TResult>(IEnumerable<LogicalCombinationOf<TResult>> operands) => new AndLogicalCombinationOf<TResult>(operands);
	}

	public sealed class OrLogicalCombinationOf<T> : NaryLogicalCombinationOf<T>
	{
		public OrLogicalCombinationOf(IEnumerable<LogicalCombinationOf<T>> operands) : base(operands)
		{
		}

		protected override string Connective => "or";

		public override bool IsSatisfiedWith(IEnumerable<T> elements)
		{
			var list = elements.ToList();
			return Operands.Any(o => o.IsSatisfiedWith(list));
		}

		protected override NaryLogicalCombinationOf<TResult> Create<TResult>(IEnumerable<LogicalCombinationOf<TResult>> operands) => new OrLogicalCombinationOf<TResult>(operands);
	}

	/// <summary>No constraint: every element satisfies it.</summary>
	public sealed class Undefined<T> : LogicalCombinationOf<T>
	{
		public override bool IsSatisfiedWith(IEnumerable<T> elements) => true;

		public override LogicalCombinationOf<T> Filter(Func<T, bool> keep, T replacement) => this;

		public override LogicalCombinationOf<TResult> Transform<TResult>(Func<SingleElement<T>, LogicalCombinationOf<TResult>> transform) => new Undefined<TResult>();

		public override bool Equals(LogicalCombinationOf<T> other) => other is Undefined<T>;

		public override int GetHashCode() => typeof(Undefined<T>).GetHashCode();

		public override string ToString() => "undefined";
	}
}
