/*
 * Writes Kim entities into an RDF graph: each entity becomes a subject (its _iri) typed with its
 * class IRI, each Iri-annotated property a predicate with literal or entity objects, and its
 * additional properties the statements they hold. Entities that others refer to are written too.
 */
using System.Collections;
using System.Globalization;
using System.Reflection;
using Cyteza.Kim.Common.TaggedString.Interfaces;
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Kim.Predefined;
using VDS.RDF;

namespace Cyteza.Kim.KimWriters
{
    public class KimWriter<TEntity> where TEntity : class, IKimEntity
    {
        private const string IriProperty = "http://iot.cyteza.org/_iri";
        private const string AdditionalPropertiesProperty = "http://iot.cyteza.org/_additionalProperties";
        private const string RdfType = "http://www.w3.org/1999/02/22-rdf-syntax-ns#type";
        private const string Xsd = "http://www.w3.org/2001/XMLSchema#";

        /// <summary>Adds the entities (and the entities they refer to) to the graph, and the prefixes to its namespace map.</summary>
        public void AddToGraph(IGraph graph, IEnumerable<object> entities, IDictionary<string, Uri> prefixMap)
        {
            foreach (var prefix in prefixMap)
                graph.NamespaceMap.AddNamespace(prefix.Key, prefix.Value);

            var written = new HashSet<object>(ReferenceEqualityComparer.Instance);
            var pending = new Queue<object>(entities.OfType<TEntity>());
            while (pending.Count > 0)
            {
                var entity = pending.Dequeue();
                if (written.Add(entity))
                    Write(graph, entity, pending);
            }
        }

        private static void Write(IGraph graph, object entity, Queue<object> referenced)
        {
            var subject = graph.CreateUriNode(new Uri(IriOf(entity)));
            var classIri = entity.GetType().GetCustomAttribute<IriAttribute>()?.URI;
            if (classIri != null)
                graph.Assert(subject, graph.CreateUriNode(new Uri(RdfType)), graph.CreateUriNode(new Uri(classIri)));

            foreach (var property in entity.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                var propertyIri = property.GetCustomAttribute<IriAttribute>()?.URI;
                if (propertyIri is null or IriProperty || property.GetIndexParameters().Length > 0)
                    continue;

                var value = property.GetValue(entity);
                if (value is null)
                    continue;

                if (propertyIri == AdditionalPropertiesProperty)
                {
                    foreach (var (predicate, node) in AdditionalStatements(value))
                        graph.Assert(subject, graph.CreateUriNode(new Uri(predicate)), node);
                    continue;
                }

                var predicateNode = graph.CreateUriNode(new Uri(propertyIri));
                var literalType = property.GetCustomAttribute<LiteralTypeAttribute>()?.URI;
                var values = value is IEnumerable enumerable and not string ? enumerable.Cast<object>() : new[] { value };
                foreach (var item in values.Where(v => v != null))
                {
                    if (item.GetType().GetCustomAttribute<IriAttribute>() != null)
                    {
                        graph.Assert(subject, predicateNode, graph.CreateUriNode(new Uri(IriOf(item))));
                        referenced.Enqueue(item);
                    }
                    else
                    {
                        graph.Assert(subject, predicateNode, Literal(graph, item, literalType));
                    }
                }
            }
        }

        private static string IriOf(object entity) =>
            entity.GetType().GetProperty("_iri")?.GetValue(entity) as string
            ?? throw new InvalidOperationException($"The Kim entity {entity} has no IRI.");

        private static IEnumerable<(string, INode)> AdditionalStatements(object value) =>
            ((IEnumerable)value).Cast<object>().Select(statement =>
            {
                var fields = statement.GetType();
                return ((string)fields.GetField("Item1").GetValue(statement), (INode)fields.GetField("Item2").GetValue(statement));
            }).Where(statement => statement.Item1 != null && statement.Item2 != null);

        private static INode Literal(IGraph graph, object value, string? literalType)
        {
            switch (value)
            {
                case ILanguageTaggedString tagged:
                    return string.IsNullOrEmpty(tagged.Language) ? graph.CreateLiteralNode(tagged.Value) : graph.CreateLiteralNode(tagged.Value, tagged.Language);
                case bool b:
                    return graph.CreateLiteralNode(b ? "true" : "false", new Uri(Xsd + "boolean"));
                case DateTime dateTime:
                    return graph.CreateLiteralNode(dateTime.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture), new Uri(Xsd + "dateTime"));
                case IFormattable number when value is not string:
                    var datatype = literalType ?? Xsd + (value is double or float or decimal ? "double" : "long");
                    return graph.CreateLiteralNode(number.ToString(null, CultureInfo.InvariantCulture), new Uri(datatype));
                default:
                    return literalType is null
                        ? graph.CreateLiteralNode(value.ToString())
                        : graph.CreateLiteralNode(value.ToString(), new Uri(literalType));
            }
        }

        private sealed class ReferenceEqualityComparer : IEqualityComparer<object>
        {
            public static readonly ReferenceEqualityComparer Instance = new();

            public new bool Equals(object x, object y) => ReferenceEquals(x, y);

            public int GetHashCode(object obj) => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(obj);
        }
    }
}
