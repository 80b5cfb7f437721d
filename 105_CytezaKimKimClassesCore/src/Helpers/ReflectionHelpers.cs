/*
 * Maps annotated model types and their properties to interned IRIs and back, using reflection.
 * Per-type results (ordered properties, most-specific subtypes) are computed on first request and
 * kept in concurrent dictionaries, so later calls return the same list instances. An IRI-to-type
 * table is built lazily, once, from every non-interface type in the assembly that defines IThing.
 * Resolving a property by IRI runs through TryDeriveKimType to get the mutable type, then through
 * that type's ordered property list.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Kim.Predefined.Owl;
using Cyteza.Kim.Common;
using Cyteza.Kim.Common.Rfc3987;
using Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.Exceptions;
using IList = System.Collections.IList;
using Interned = Cyteza.Kim.Common.Interned;

namespace Cyteza.Kim.KimClassesCore.Helpers
{
    public static class ReflectionHelpers
    {
        /// <summary>
        /// Evaluated on first access to Value, which happens when the IRI-to-type table is first
        /// built.
        /// </summary>
        private static readonly Lazy<List<Type>> AllKimTypes = new Lazy<List<Type>>(() => typeof(IThing).Assembly.GetTypes().Where(t => !t.IsInterface).Where(t => true).ToList());

        /// <summary>
        /// Each type's list is stored once and returned as that same instance, so a caller that
        /// changes the list changes what every later lookup sees.
        /// </summary>
        private static readonly ConcurrentDictionary<Type, List<(PropertyInfo prop, Iri uri)>> OrderedProperties =
            new ConcurrentDictionary<Type, List<(PropertyInfo prop, Iri uri)>>();

        private static readonly ConcurrentDictionary<Type, List<Type>> MostSpecificSubTypes =
            new ConcurrentDictionary<Type, List<Type>>();
        
        public static List<(PropertyInfo prop, Iri uri)> GetOrderedPropertiesOfType(this Type kimType)
        {
            if (kimType == null)
            {
                throw new ArgumentNullException(nameof(kimType));
            }

            // Properties without OrderAttribute are dropped and the rest are sorted by Order
            // ascending. For example, properties tagged Order 2, none and 1 come back as the Order
            // 1 property, then the Order 2 one. Each entry pairs the property with the interned
            // IRI from its IriAttribute.
            return OrderedProperties.GetOrAdd(kimType, type => type.GetProperties()
                .Select(p => (p, (OrderAttribute)Attribute.GetCustomAttribute(p, typeof(OrderAttribute)),
                    (IriAttribute)Attribute.GetCustomAttribute(p, typeof(IriAttribute))))
                .Where(t => t.Item2 != null)
                .OrderBy(t => t.Item2.Order)
                .Select(t => (t.Item1, Interned.Iris.GetOrAdd(t.Item3.URI))).ToList());
        }

        /// <summary>
        /// For a collection property the first generic argument is returned, so a
        /// List&lt;string&gt; property gives string; any other property gives its own type.
        /// </summary>
        public static Type RetrievePropertyAtomicType(this PropertyInfo propertyInfo)
        {
            if (propertyInfo == null)
            {
                throw new ArgumentNullException(nameof(propertyInfo));
            }

            if (IsCollection(propertyInfo))
            {
                return propertyInfo.PropertyType.GetGenericArguments()[0];
            }

            return propertyInfo.PropertyType;
        }

        public static bool IsCollection(this PropertyInfo propertyInfo)
        {
            if (propertyInfo == null)
            {
                throw new ArgumentNullException(nameof(propertyInfo));
            }

            // string implements IEnumerable, so it is excluded explicitly so that string
            // properties count as single values rather than collections.
            return typeof(IEnumerable).IsAssignableFrom(propertyInfo.PropertyType) &&
                   propertyInfo.PropertyType != typeof(string);
        }

        public static IList CreateListOfType(this Type t)
        {
            // Builds a List<t> at runtime and returns it as the non-generic IList, so callers can
            // add items whose type is only known as a Type.
            var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(t));
            if (list == null)
            {
                throw new InvalidOperationException($"Tried to create dynamic list of type {t} but failed and returned null.");
            }

            return list;
        }

        /// <summary>
        /// Returns the interfaces t has beyond those its base type already has, including
        /// interfaces inherited through t's own new interfaces. For example, class B : A, IX where
        /// A : IY gives IX. A null type gives an empty list instead of throwing.
        /// </summary>
        public static ICollection<Type> GetDirectlyImplementedInterfaces(Type t)
        {
            if (t == null)
            {
                return new List<Type>();
            }

            var directlyImplementedInterfaces = t.GetInterfaces().ToList();
            List<Type> baseInterfaces = t.BaseType?.GetInterfaces().ToList() ?? new List<Type>();

            return directlyImplementedInterfaces.Except(baseInterfaces).ToList();
        }
        
        public static IEnumerable<Type> RetrieveMostSpecificSubTypes(Type type)
        {
            if (type == null)
            {
                throw new ArgumentNullException(nameof(type));
            }

            // Only the given type's own assembly is scanned, and the candidates include the type
            // itself. Only leaves are kept, meaning candidates that no other candidate derives
            // from. For example, with I ← A ← B and I ← C the result is B and C, and a concrete
            // type with no subtypes returns just itself.
            return MostSpecificSubTypes.GetOrAdd(type, t =>
            {
                var allTypes = t.Assembly.GetTypes();
                var kimSubclasses = allTypes.Where(type.IsAssignableFrom).ToList();
                return kimSubclasses.Where(theSubClass => !kimSubclasses.Any(aSubClass => theSubClass != aSubClass && theSubClass.IsAssignableFrom(aSubClass))).ToList();
            });
        }

        /// <summary>
        /// Returns null when the property has no LiteralTypeAttribute; otherwise returns the
        /// interned IRI.
        /// </summary>
        public static Iri? GetLiteralType(PropertyInfo propertyInfo)
        {
            var literalTypeAttribute =
                (LiteralTypeAttribute)Attribute.GetCustomAttribute(propertyInfo, typeof(LiteralTypeAttribute));
            if (literalTypeAttribute != null)
            {
                return Interned.Iris.GetOrAdd(literalTypeAttribute.URI);
            }

            return null;
        }
        
        public static Iri? GetIriForKimType(Type kimType)
        {
            var iriAttribute =
                (IriAttribute)Attribute.GetCustomAttribute(kimType, typeof(IriAttribute));
            if (iriAttribute != null)
            {
                return Interned.Iris.GetOrAdd(iriAttribute.URI);
            }

            return null;
        }

        /// <summary>
        /// A type implementing IMutableThing is placed only in the mutable table, because that
        /// check comes first and skips the immutable one. Add throws if two types of the same kind
        /// share an IRI, which makes building the table fail. The final map takes the union of the
        /// IRIs from both tables and stores null on whichever side has no type.
        /// </summary>
        private static readonly Lazy<Dictionary<Iri, (Type mutableType, Type immutableType)>> TypeOfKimEntityByIri =
            new Lazy<Dictionary<Iri, (Type, Type)>>(() =>
            {
                var mutableTypesByIri = new Dictionary<Iri, Type>();
                var immutableTypesByIri = new Dictionary<Iri, Type>();
                foreach (var kimType in AllKimTypes.Value)
                {
                    var kimIri = GetIriForKimType(kimType);
                    if (kimIri == null)
                    {
                        continue;
                    }

                    if (typeof(IMutableThing).IsAssignableFrom(kimType))
                    {
                        mutableTypesByIri.Add(kimIri.Value, kimType);
                        continue;
                    }

                    if (typeof(IImmutableThing).IsAssignableFrom(kimType))
                    {
                        immutableTypesByIri.Add(kimIri.Value, kimType);
                    }
                }

                var typesByIri = new Dictionary<Iri, (Type mutableType, Type immutableType)>();
                foreach (var iri in mutableTypesByIri.Keys.Union(immutableTypesByIri.Keys))
                {
                    typesByIri.Add(iri, (mutableTypesByIri.TryGetValue(iri, out var mutableType) ? mutableType : null,
                        immutableTypesByIri.TryGetValue(iri, out var immutableType) ? immutableType : null));
                }

                return typesByIri;
            });
        /// <summary>
        /// An unknown IRI throws KeyNotFoundException from the indexer. A known IRI with no
        /// immutable type returns null.
        /// </summary>
        public static Type DeriveImmutableTypeOfKimEntityByIri(Iri kimTypeIri)
        {
            return TypeOfKimEntityByIri.Value[kimTypeIri].immutableType;
        }
        
        public static Type DeriveMutableTypeOfKimEntityByIri(this Iri kimTypeIri)
        {
            return TypeOfKimEntityByIri.Value[kimTypeIri].mutableType;
        }
        
        /// <summary>
        /// Returns null for an unknown IRI instead of throwing. Only the mutable side is returned,
        /// so an IRI that has only an immutable type also gives null.
        /// </summary>
        public static Type TryDeriveKimType(Iri kimTypeIri)
        {
            return TypeOfKimEntityByIri.Value.TryGetValue(kimTypeIri, out var t) ? t.mutableType : null;
        }

        /// <summary>
        /// Unlike GetIriForKimType, a missing IriAttribute throws here rather than returning null.
        /// </summary>
        public static Iri GetIriForKimProperty(this PropertyInfo propertyInfo)
        {
            var iriAttribute =
                (IriAttribute)Attribute.GetCustomAttribute(propertyInfo, typeof(IriAttribute));
            if (iriAttribute == null)
            {
                throw new InvalidOperationException($"{propertyInfo.DeclaringType?.Name}.{propertyInfo.Name} has no IriAttribute");
            }
            
            return Interned.Iris.GetOrAdd(iriAttribute.URI);
        }

        /// <summary>
        /// The property is looked up on the mutable type registered for kimTypeIri.
        /// </summary>
        public static PropertyInfo GetPropertyForUri(Iri iri, Iri kimTypeIri)
        {
            var kimType = TryDeriveKimType(kimTypeIri);
            if (kimType == null)
            {
                throw new UnhandledTypeException($"No {nameof(PropertyInfo)} could be found for property {iri} on iri {kimTypeIri}");
            }
            
            return GetPropertyForUri(iri, kimType);
        }

        public static PropertyInfo GetPropertyForUri(Iri iri, Type kimType)
        {
            // Only ordered properties are searched, and any property named "_iri" is skipped. When
            // nothing matches, the default tuple's prop is null, so the ?? reaches the throw.
            return GetOrderedPropertiesOfType(kimType)
                       .FirstOrDefault(t => t.prop.Name != "_iri" && iri.Equals(t.uri)).prop ??
                   throw new UnhandledTypeException($"No {nameof(PropertyInfo)} could be found for property {iri} on type {kimType}");
        }
        
        /// <summary>
        /// SingleOrDefault makes more than one IriAttribute on the type an
        /// InvalidOperationException; with none the method returns null.
        /// </summary>
        public static Iri? TryGetIriForKimType(Type kimType)
        {
            var iriAttribute =
                (IriAttribute)kimType.GetCustomAttributes(typeof(IriAttribute)).SingleOrDefault();
            if (iriAttribute != null)
            {
                return Interned.Iris.GetOrAdd(iriAttribute.URI);
            }

            return null;
        }

        public static Iri GetIriFromPropertyInfo(PropertyInfo propertyInfo)
        {
            propertyInfo = propertyInfo ?? throw new ArgumentNullException(nameof(propertyInfo));

            // Only attributes declared on the property itself are read (inherit is false). First
            // throws if there are none.
            var attribute = (IriAttribute)propertyInfo.GetCustomAttributes(typeof(IriAttribute), false).First();
            return Interned.Iris.GetOrAdd(attribute.URI);
        }

        public static Type GetImplementingClass(Type t)
        {
            if (t == null)
            {
                throw new ArgumentNullException(nameof(t));
            }

            if (t.IsInterface)
            {
                // Resolves an interface through the leaf list from RetrieveMostSpecificSubTypes.
                // Two or more leaves throw here; a single leaf is returned.
                var subTypes = RetrieveMostSpecificSubTypes(t).ToList();
                if (subTypes.Count() > 1)
                {
                    throw new InvalidOperationException(
                        "Only pass interfaces as template types that have a only ONE direct implementing subclass");
                }

                var firstOrDefault = subTypes.FirstOrDefault();
                if (firstOrDefault == null)
                {
                    throw new InvalidOperationException(
                        "Only pass interfaces as template types that have exactly ONE direct implementing subclass");
                }
                return firstOrDefault;
            }

            // Non-interface types are returned unchanged, with no subtype lookup.
            return t;
        }
    }
}
