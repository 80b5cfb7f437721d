/*
 * Turns an IRI into a C# type name and a dotted namespace. Both public methods parse the IRI as a
 * Uri and branch on whether it has a fragment. With a fragment, the name is the fragment and every
 * path segment feeds the namespace. Without one, the name is the last slash-separated piece and
 * the segments before it feed the namespace. Numeric segments are dropped, and names and segments
 * get an upper-case first letter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyteza.Kim.Common.Interned;
using Cyteza.Kim.Common.Rfc3987;
using Cyteza.Kim.KimParsing.Util;
using PredefinedVocabularies = Cyteza.Kim.Vocabularies.Predefined.Vocabularies;

namespace Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.Extractors.Other
{
    public static class NamingExtractor
    {
        public static string ExtractNameFromIri(Iri iri)
        {
            // A relative IRI still constructs here, but reading Fragment on a relative Uri throws
            // InvalidOperationException.
            var uri = new Uri(iri, UriKind.RelativeOrAbsolute);

            // Example: a path ending in /shapes/person with no fragment gives Person, and a
            // fragment #person gives Person.
            return UppercaseFirstCharacter(string.IsNullOrEmpty(uri.Fragment) ? SlashIriToName(uri) :
                HashIriToName(uri));
        }

        public static string ExtractNameSpaceFromIri(Iri iri)
        {
            var uri = new Uri(iri, UriKind.RelativeOrAbsolute);

            var ns = new List<string>();
            if (!string.IsNullOrEmpty(uri.Fragment))
            {
                ns = HashIriToNameSpaceParts(uri).ToList();
            }
            else
            {
                ns = SlashIriToNameSpaceParts(uri).ToList();
            }

            ns.ToList().RemoveAt(0);

            // Segments that int.TryParse accepts, such as 2, are skipped before capitalising.
            var nameSpaceParts = ns.Where(p => !int.TryParse(p, out _)).Select(UppercaseFirstCharacter).ToList();

            // The OWL 2 Thing IRI, looked up in the interned Iris table, is the only IRI that gets
            // the fixed global-qualified prefix in front of its parts.
            if (iri.Equals(Iris.GetOrAdd(PredefinedVocabularies.Iri<PredefinedVocabularies.OWL2>(PredefinedVocabularies.OWL2.Thing).ToString())))
            {
                nameSpaceParts.Insert(0, "global::Cyteza.Kim.Kim.Predefined");
            }

            return string.Join(".", nameSpaceParts);

        }

        private static string HashIriToName(Uri uri)
        {
            return uri.Fragment.Replace("#", string.Empty);
        }

        private static string SlashIriToName(Uri uri)
        {
            // Splits the whole URI string, so an IRI ending in a slash yields an empty name.
            return uri.ToString().Split('/').Last(); 
        }

        private static ICollection<string> HashIriToNameSpaceParts(Uri uri)
        {
            // The leading slash is removed so Split does not produce an empty first part.
            return
                (uri.AbsolutePath.StartsWith("/", StringComparison.Ordinal) ? uri.AbsolutePath.Substring(1) : uri.AbsolutePath)
                .Split('/')
                .Select(s => s.KebabToCamelCase())
                .ToList();
        }

        private static ICollection<string> SlashIriToNameSpaceParts(Uri uri)
        {
            var parts = (uri.AbsolutePath.StartsWith("/", StringComparison.Ordinal)
                ? uri.AbsolutePath.Substring(1)
                : uri.AbsolutePath)
                .Split('/').ToList();

            // The last segment is dropped here because SlashIriToName uses it as the name.
            return parts.Take(parts.Count - 1).Select(s => s.KebabToCamelCase()).ToList();
        }

        private static string UppercaseFirstCharacter(string input)
        {
            // Null and empty input are returned unchanged.
            if (string.IsNullOrEmpty(input))
            {
                return input;
            }

            var chars = input.ToCharArray();

            chars[0] = char.ToUpper(chars[0]);

            return new string(chars);
        }
    }
}
