using Cyteza.Kim.Common.Interning;
using Cyteza.Kim.Common.Rfc3987;

namespace Cyteza.Kim.Common.Interned
{
	/// <summary>
	/// One shared <see cref="Iri"/> per identifier text.
	/// </summary>
	public static class Iris
	{
		private static readonly InterningDictionary<string, Iri> Pool = new(text => new Iri(text));

		public static Iri GetOrAdd(string iri)
		{
			return Pool.GetOrAdd(iri);
		}
	}
}
