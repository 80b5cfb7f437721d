/*
 * Turns lists of ontology IRIs, taken from templates or entities, into one space-separated string
 * with known namespaces shortened to prefixes, and parses such strings back. The constructor reads
 * version annotations from a Turtle ontology to build the V2 header that SerializeHeader writes
 * and CollapsePrefixes uses. When reading, GetHeaderOrDefault parses a header with the V2 regex
 * and rejects version-1 or non-2 formats. DeserializeIris then strips that header text, splits the
 * tokens and expands their prefixes. Deserialize and TryDeserializeEntities resolve each resulting
 * IRI against the helper's template lookup or against existing instances.
 */
using Cyteza.Kim.Common;
using Cyteza.Kim.Common.Interned;
using Cyteza.Kim.Common.ProgressReporting;
using Cyteza.Kim.Common.Rfc3987;
using Cyteza.Kim.KimClassesCore.Abstract;
using Cyteza.Kim.Kim.Predefined;
using Cyteza.Kim.OWL2Reasoner;
using Cyteza.Kim.OWL2Reasoner.Parsing;
using Cyteza.Kim.Vocabularies.Predefined;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using static Cyteza.Kim.Vocabularies.Predefined.Vocabularies;

namespace Cyteza.Kim.Ext.Serialization
{
    public class SemanticAnnotationSerializer : ISemanticAnnotationSerializer
    {

        private Dictionary<string, string> Prefixes { get; }

        /// <summary>
        /// Built once from the ontology and used for writing; reading uses the prefixes of the
        /// header passed to DeserializeIris instead.
        /// </summary>
        private SemanticAnnotationHeaderV2 SerializationHeader { get; }

        private SerializationHelper SerializationHelper { get; }

        private Regex V1HeaderRegex { get; }

        private Regex V2HeaderRegex { get; }

        private const string FormatVersionRegexId = "version";

        private const string OntologyVersionRegexId = "ontologyversion";

        private const string DictionaryVersionRegexId = "dictionaryversion";

        private const string MacVersionRegexId = "macversion";

        private const string PrefixRegexId = "prefix";

        /// <summary>
        /// DeserializeIris splits on this character and drops empty entries, so runs of spaces
        /// yield no empty IRIs.
        /// </summary>
        private const char Separator = ' ';

        public SemanticAnnotationSerializer() : this(Cyteza.Kim.KimContentProvider.KimContentProvider.Default) { }

        public SemanticAnnotationSerializer(Stream ontology, KimUtilities kimUtilities, Dictionary<string, string> prefixes = null)
        {
            // Keys keep their trailing colon, matching the keys GetHeaderOrDefault builds by
            // appending ":" to each parsed prefix name.
            Prefixes = prefixes ?? new Dictionary<string, string> { { "cyteza:", @"http://schema.cyteza.org/2020/ontology/cyteza#" } };

            // Must follow the Prefixes assignment, because the header is built with Prefixes;
            // disposing the reader there also closes the given stream.
            SerializationHeader = GenerateHeaderFromOntology(ontology);

            SerializationHelper = new SerializationHelper(kimUtilities);

            V1HeaderRegex = new Regex(@"#VERSION=1;");

            // Anchored at the start: "#", the format version, KIM-Version=(<iri>, digits, digits),
            // any number of "@prefix name: <iri> ." entries, then "#" plus trailing whitespace, so
            // match.Length covers the header and the blank after it. ExplicitCapture keeps only
            // named groups, and Singleline lets "." cross newlines.
            V2HeaderRegex = new Regex(@"^(#\s*Serialization-Format-Version=(?<version>\d+),\s*KIM-Version=\(<(?<ontologyversion>.+?)>,\s*(?<dictionaryversion>\d+),\s*(?<macversion>\d+)\),\s*(@prefix\s+(?<prefix>.+?:\s*<.+?>)\s*\.\s*)*#)\s*", RegexOptions.ExplicitCapture | RegexOptions.Singleline);
        }

        public SemanticAnnotationSerializer(Cyteza.Kim.KimContentProvider.KimContentProvider kimContentProvider, Dictionary<string, string> prefixes = null) : this(kimContentProvider.OntologyContent, new KimUtilities(kimContentProvider), prefixes)
        {
        }

        private SemanticAnnotationHeaderV2 GenerateHeaderFromOntology(Stream ontologyStream)
        {
            // Both values must be found in the ontology, otherwise header creation throws.
            int? version = null; int? mac = null;

            using StreamReader sreader = new StreamReader(ontologyStream);
            var ontology = Load.FromTurtleAsImmutableOntology(sreader);
            // First throws if the ontology declares no CYTEZAThing class; its annotation
            // assertions carry the version numbers.
            var annotations = ontology.AnnotationAssertionAxioms(ontology.ClassesInSignature.First(x => x.Iri == Cyteza.Kim.Vocabularies.Predefined.Vocabularies.Iri(KNXv2Core.CYTEZAThing))).ToList();
            if (annotations.FirstOrDefault(x => x.AnnotationProperty.Iri == KNXv2Core.CYTEZABuildingVersion.Iri())?.AnnotationValue is IOWLLiteral versionLiteral)
            {
                // int.Parse throws if the literal is not an integer.
                version = int.Parse(versionLiteral.Value);
            }
            if (annotations.FirstOrDefault(x => x.AnnotationProperty.Iri == KNXv2Mac.CYTEZAMacVersion.Iri())?.AnnotationValue is IOWLLiteral macLiteral)
            {
                mac = int.Parse(macLiteral.Value);
            }

            // The ontology version IRI is a fixed string; only the dictionary and MAC numbers come
            // from the ontology.
            if (Iris.GetOrAdd("http://schema.cyteza.org/2020/ontology/v2") is Iri ontologyVersion && version is { } dictionaryVersion && mac is { } macVersion)
            {
                return new SemanticAnnotationHeaderV2(ontologyVersion, dictionaryVersion, macVersion, Prefixes);
            }
            else
            {
                throw new NotSupportedException("The Versioning information for Semantic Annotation Serialization could not be obtained form the given KIM Ontology.");
            }
        }

        public string Serialize(IEnumerable<IKimTemplate> templates)
        {
            // Templates that are not KimThing are skipped without error.
            var iriTemplates = templates.OfType<KimThing>().Select(template => template.Iri);
            return Serialize(iriTemplates);
        }

        public string Serialize(IEnumerable<IKimEntity> entities)
        {
            // Materialized once because the sequence is enumerated up to three times below.
            IKimEntity[] kimEntities = entities as IKimEntity[] ?? entities.ToArray();
            // All is true for an empty input, so no entities gives an empty string through the
            // template path.
            if (kimEntities.All(x => x is IKimEntityWithTemplates))
            {
                return Serialize(kimEntities.OfType<IKimEntityWithTemplates>().Select(x => x.Template));
            }
            else if (!kimEntities.All(x => x is En5009062.Core.IThing))
            {
                throw new NotSupportedException("Serialization of KIM Entities without Iris is currently not supported.");
            }
            var iriTemplates = kimEntities.OfType<En5009062.Core.IThing>().Select(x => Iris.GetOrAdd(x._iri));

            return Serialize(iriTemplates);
        }

        public string Serialize(IEnumerable<Iri> iris)
        {
            // Emits no header; SerializeHeader supplies it separately. For example, the cyteza
            // namespace followed by "Switch" becomes "cyteza:Switch".
            return string.Join(Separator.ToString(), iris.Select(CollapsePrefixes).ToArray());
        }

        public IEnumerable<IKimTemplate> Deserialize(ISemanticAnnotationHeader versioningHeader, string semanticAnnotation)
        {
            var iris = DeserializeIris(versioningHeader, semanticAnnotation);
            var templates = new List<IKimTemplate>();
            foreach (var iri in iris)
            {
                // Stops at the first IRI without a template; templates found before it are
                // discarded with the exception.
                if (SerializationHelper.TemplateLookup.TryGetValue(iri, out var template))
                {
                    templates.Add((IKimTemplate)template);
                }
                else
                {
                    throw new System.ArgumentException(@"The Semantic Annotation Could not be serialized because one of the referenced IRIs did not correspond to a known template.", nameof(semanticAnnotation));
                }
            }

            return templates;
        }

        public IEnumerable<IKimEntity> DeserializeEntities(ISemanticAnnotationHeader versioningHeader, string serializedEntities)
        {

            if (!TryDeserializeEntities(versioningHeader, serializedEntities, out var missingIri, out var results))
            {
                throw new System.ArgumentException($@"The Semantic Annotation Could not be deserialized because either no or multiple entities with the given iri {missingIri} were found.", nameof(serializedEntities));
            }

            return results;
        }

        public bool TryDeserializeEntities(ISemanticAnnotationHeader versioningHeader, string serializedEntities, out Iri? missingIri, out IEnumerable<IKimEntity> results)
        {
            var iris = DeserializeIris(versioningHeader, serializedEntities);
            var entities = new List<IKimEntity>();

            foreach (var iri in iris)
            {
                // Scans every known IThing instance for each IRI, comparing the raw _iri string
                // with the IRI's string form.
                var matchingEntities = SerializationHelper.KimUtilities.GetInstancesOfType<En5009062.Core.IThing>().Where(x => x._iri == (string)iri).ToList();

                // Exactly one match reuses that instance; zero or several matches fall back to an
                // entity baked from the template, and failure happens only when no template exists
                // either.
                if (matchingEntities.Count == 1)
                {
                    entities.Add((IKimEntity)matchingEntities[0]);
                }
                else
                {
                    SerializationHelper.TemplateLookup.TryGetValue(iri, out var template);
                    if (template != null)
                    {
                        entities.Add(template.Bake());
                    }
                    else
                    {
                        results = null;
                        missingIri = iri;
                        return false;
                    }
                }
            }

            missingIri = null;
            results = entities;
            return true;
        }

        public IEnumerable<Iri> DeserializeIris(ISemanticAnnotationHeader versioningHeader, string serializedIris)
        {
            // Only a V2 header is accepted; any other header type throws NotSupportedException.
            if (versioningHeader is SemanticAnnotationHeaderV2)
            {
                var match = V2HeaderRegex.Match(serializedIris);
                // The header text is optional: without it the whole string is read as IRIs, with
                // the prefixes taken from the header argument.
                var iris = match.Success ? serializedIris.Substring(match.Length) : serializedIris;
                // The result is deferred, so splitting and prefix expansion run again on each
                // enumeration.
                return
                        iris
                            .Split(new[] { Separator }, StringSplitOptions.RemoveEmptyEntries)
                            .Select(iri => ExpandPrefixes(iri, versioningHeader.PrefixLookup))
                            .Select(iri => Iris.GetOrAdd(iri.Trim()));
            }
            else
            {
                throw new NotSupportedException($"Serialization format version {versioningHeader.SerializationFormatVersion} is not supported");
            }
        }

        public string SerializeHeader()
        {
            var serFormat = String.Format(@"Serialization-Format-Version={0}", SerializationHeader.SerializationFormatVersion);

            var kimVersion = String.Format(@"KIM-Version=(<{0}>, {1}, {2})", SerializationHeader.OntologyVersion, SerializationHeader.SemanticDictionaryVersion, SerializationHeader.MacVersion);

            var prefixes = string.Join(" ", SerializationHeader.PrefixLookup.Select(x => @"@prefix " + x.Key + " <" + x.Value + "> ."));

            // Matches V2HeaderRegex, so GetHeaderOrDefault can read this text back.
            return "# " + serFormat + ", " + kimVersion + ", " + prefixes + " #";
        }

        /// <summary>
        /// Returns null when the text has neither a V2 header nor the V1 marker.
        /// </summary>
        public ISemanticAnnotationHeader GetHeaderOrDefault(string semanticAnnotation)
        {
            var match = V2HeaderRegex.Match(semanticAnnotation);

            if (match.Success)
            {
                #region parseversion
                // The regex guarantees digits, but a number too large for int still makes
                // int.Parse throw.
                var version = int.Parse(match.Groups[FormatVersionRegexId].Value);

                if (version != 2)
                {
                    throw new IncompatibleSerializationFormatException(version);
                }
                #endregion

                var ontologyVersion = new Iri(match.Groups[OntologyVersionRegexId].Value);

                var dictionaryVersion = int.Parse(match.Groups[DictionaryVersionRegexId].Value);

                var macVersion = int.Parse(match.Groups[MacVersionRegexId].Value);

                var prefixes = match.Groups[PrefixRegexId].Captures.OfType<Capture>().Select(prefix =>
                    Regex.Match(prefix.Value, @"(?<prefixname>.*?):\s+<(?<iriprefix>.+?)>")
                ).ToDictionary(prefixMatch => prefixMatch.Groups["prefixname"].Value + ":", prefixMatch => prefixMatch.Groups["iriprefix"].Value);

                return new SemanticAnnotationHeaderV2(ontologyVersion, dictionaryVersion, macVersion, prefixes);
            }
            else
            {
                // Checked only after the V2 match fails, and the V1 marker may appear anywhere in
                // the text.
                if (V1HeaderRegex.Match(semanticAnnotation).Success)
                {
                    throw new IncompatibleSerializationFormatException(1);
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// The first key that starts the token wins, in dictionary order; Replace substitutes every
        /// occurrence of that key, e.g. "cyteza:Switch" expands to the full namespace plus
        /// "Switch".
        /// </summary>
        private string ExpandPrefixes(string iri, IDictionary<string, string> prefixLookup)
        {
            foreach (var prefix in prefixLookup)
            {
                if (iri.StartsWith(prefix.Key))
                {
                    return iri.Replace(prefix.Key, prefix.Value);
                }
            }

            return iri;
        }

        /// <summary>
        /// Inverse of ExpandPrefixes: the first namespace that starts the IRI is swapped for its
        /// prefix name, and an IRI matching none is returned in full.
        /// </summary>
        private string CollapsePrefixes(Iri iri)
        {
            foreach (var prefix in SerializationHeader.PrefixLookup)
            {
                if (iri.IriString.StartsWith(prefix.Value))
                {
                    return iri.IriString.Replace(prefix.Value, prefix.Key);

                }
            }

            return (string)iri;
        }

    }
}
