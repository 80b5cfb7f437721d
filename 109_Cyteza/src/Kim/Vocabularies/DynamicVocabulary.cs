using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Cyteza.Kim.Vocabularies
{
    /// <summary>
    /// A prefix referring to a namespace along with distinct terms.
    /// </summary>
	public class DynamicVocabulary
	{
		private DynamicVocabulary(string prefix, Uri @namespace, IReadOnlyDictionary<string, Uri> terms)
		{
			Prefix = prefix;
			Namespace = @namespace;
			Terms = terms;
		}

        /// <summary>
        /// Gets the prefix of this <see cref="DynamicVocabulary"/>.
        /// </summary>
        public string Prefix { get; }

        /// <summary>
        /// Gets the namespace of this <see cref="DynamicVocabulary"/>.
        /// </summary>
        public Uri Namespace { get; }

        /// <summary>
        /// Gets the terms of this <see cref="DynamicVocabulary"/> (key=term, value=URI).
        /// </summary>
        public IReadOnlyDictionary<string, Uri> Terms { get; }

		/// <summary>
		/// Allows the building of <see cref="DynamicVocabulary"/> instances.
		/// </summary>
		public class DynamicVocabularyBuilder
		{
			private readonly string prefix;
			private readonly Uri @namespace;
			private readonly Dictionary<string, Uri> terms;

            /// <summary>
            /// Creates a new instance of the <see cref="DynamicVocabularyBuilder"/> class with the specified <paramref name="prefix"/> and <paramref name="namespace"/>.
            /// </summary>
            /// <param name="prefix">The prefix of the builer's attempted <see cref="DynamicVocabulary"/>.</param>
            /// <param name="namespace">The namespace of the builder's attempted <see cref="DynamicVocabulary"/>.</param>
            /// <exception cref="ArgumentException">Thrown if <paramref name="prefix"/> is <see langword="null"/> or an empty string "".</exception>
            /// <exception cref="ArgumentNullException">Thrown if <paramref name="namespace"/> is <see langword="null"/>.</exception>
			public DynamicVocabularyBuilder(string prefix, Uri @namespace)
			{
                this.prefix = ValidatePrefix(prefix);
                this.@namespace = ValidateNamespace(@namespace);
                terms = new Dictionary<string, Uri>();
            }

            /// <summary>
            /// Adds the specified <paramref name="term"/> to this <see cref="DynamicVocabulary"/> (key=<paramref name="term"/>, value = <paramref name="term"/> relative to the vocabulary's namespace).
            /// </summary>
            /// <param name="term">The term to add.</param>
            /// <exception cref="ArgumentNullException">Thrown if <paramref name="term"/> is <see langword="null"/>.</exception>
            /// <exception cref="ArgumentException">Thrown if an absolute URI cannot be obtained from <paramref name="term"/> or if the
            /// resultant URI's absolute string representation does not satisfactorily begin with the vocabulary's namespace string representation.</exception>
            public void Add(string term)
			{
				if (term == null)
				{
					throw new ArgumentNullException(nameof(term));
				}

                AddNonNull(new Uri(term, UriKind.RelativeOrAbsolute));
			}

            /// <summary>
            /// Adds the specified <paramref name="term"/> to this <see cref="DynamicVocabulary"/> (key=<paramref name="term"/>, value = <paramref name="term"/> relative to the vocabulary's namespace).
            /// </summary>
            /// <param name="term">The term to add.</param>
            /// <exception cref="ArgumentNullException">Thrown if <paramref name="term"/> is <see langword="null"/>.</exception>
            /// <exception cref="ArgumentException">Thrown if the resultant URI's absolute string
            /// representation does not satisfactorily begin with the vocabulary's namespace string 
            /// representation.</exception>
            public void Add(Uri term)
                {
                    if (term == null)
                    {
                        throw new ArgumentNullException(nameof(term));
                    }

                    AddNonNull(term);
                }

            /// <summary>
            /// Builds a new <see cref="DynamicVocabulary"/>.
            /// </summary>
            /// <returns>The built vocabulary.</returns>
            public DynamicVocabulary Build()
			{
				return new DynamicVocabulary(prefix, @namespace, new ReadOnlyDictionary<string, Uri>(new Dictionary<string, Uri>(terms)));
			}

            /// <summary>
            /// Validates the specified prefix.
            /// </summary>
            /// <param name="prefix">The prefix to validate.</param>
            /// <returns>The given prefix if it is valid (non-null, non-whitespace).</returns>
            /// <exception cref="ArgumentException">Thrown if the specifed prefix is not valid.</exception>
            private static string ValidatePrefix(string prefix)
			{
                if (string.IsNullOrWhiteSpace(prefix))
				{
					throw new ArgumentException($"'{nameof(prefix)}' cannot be null or whitespace.", nameof(prefix));
				}

                return prefix;
			}

            /// <summary>
            /// Validates the given namespace.
            /// </summary>
            /// <param name="namespace">The namespace to validate.</param>
            /// <returns>The given namespace if it is valid (non-Null).</returns>
            /// <exception cref="ArgumentNullException">Thrown if the specified namespace is not non-null.</exception>
            private static Uri ValidateNamespace(Uri @namespace)
			{
				if (@namespace == null)
				{
					throw new ArgumentNullException(nameof(@namespace));
				}

                return @namespace;
            }

            /// <summary>
            /// Adds the specified non-null <paramref name="term"/> to the vocabulary's terms.
            /// </summary>
            /// <param name="term">The term to add.</param>
            /// <exception cref="ArgumentException">Thrown if an absolute URI's string representation
            /// does not satisfactorily start with the vocabulay namespace. </exception>
            private void AddNonNull(Uri term)
            {
                if (term.IsAbsoluteUri)
                {
                    if (Utilities.TryGetSuffix(@namespace, term, out string suffix))
                    {
                        terms.Add(suffix, term);
                    }
                    else
					{
                        throw new ArgumentException($"Could not add: {term} is not part of the namespace ({@namespace}).", nameof(term));
					}
                }
				else
                {
                    // If the term was relative, then its URI must be comprised of its full absolute vocabulary URI + its relative "suffix".
                    var suffix = term.ToString();
                    var fullUri = new Uri($"{@namespace.AbsoluteUri}{suffix}");
                    terms.Add(suffix, fullUri);
                }
            }
		}
	}
}
