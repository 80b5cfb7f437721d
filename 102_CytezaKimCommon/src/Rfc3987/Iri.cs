/*
 * Wraps an identifier string and also stores a normalized form in which everything up to the third
 * slash or the first '#' is lowercased. Equality, the == and != operators and hashing all compare
 * that normalized form ordinally, while ToString and the string conversion return the text as
 * given.
 */
using System;

namespace Cyteza.Kim.Common.Rfc3987
{
	public readonly struct Iri : IEquatable<Iri>
	{
		private readonly string normalizedIriString;

		public Iri()
			: this((string)null)
		{
		}

		public Iri(string iri)
		{
			IriString = iri ?? throw new ArgumentNullException(nameof(iri));
			normalizedIriString = Normalize(IriString);
		}

		[Obsolete]
		public Iri(Uri uri)
			: this(uri.ToString())
		{
		}

		public string IriString { get; }

		/// <summary>
		/// Do not just blindly convert an IRI to a URI.
		/// Doing so would pervert comparison operations, see <see href="https://stackoverflow.com/questions/4380764/is-uri-a-wrong-choice-of-type-to-represent-an-irelationk" />.
		/// </summary>
		[Obsolete]
		public Uri Uri => new Uri(IriString, UriKind.RelativeOrAbsolute);

		public static implicit operator string(Iri iri)
		{
			return iri.IriString;
		}

		public static bool operator ==(Iri left, Iri right)
		{
			return left.Equals(right);
		}

		public static bool operator !=(Iri left, Iri right)
		{
			return !(left == right);
		}

		public bool Equals(Iri other)
		{
			return normalizedIriString.Equals(other.normalizedIriString, StringComparison.Ordinal);
		}

		public override bool Equals(object obj)
		{
			if (obj is Iri iri)
				return Equals(iri);
			return false;
		}

		public override int GetHashCode()
		{
			return normalizedIriString.GetHashCode();
		}

		public override string ToString()
		{
			return IriString;
		}

		private static string Normalize(string iriString)
		{
			int i = 0;
			bool uppercaseCharsFound = false;
			int slashCount = 0;
			for (; i < iriString.Length; i++)
			{
				if (iriString[i] == '/')
				{
					slashCount++;
					if (slashCount == 3)
						break;
				}
				else if (iriString[i] == '#')
				{
					break;
				}
				else if (char.IsUpper(iriString[i]))
				{
					uppercaseCharsFound = true;
				}
			}
			// Only letters before i are checked, so with none uppercase the original string serves
			// as the normalized form without allocating.
			if (!uppercaseCharsFound)
				return iriString;
			return iriString.Substring(0, i).ToLowerInvariant() + iriString.Substring(i);
		}
	}
}
