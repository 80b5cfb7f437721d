/*
 * Decides whether one type range is contained in another and whether two ranges overlap. A range
 * is built from single, AND, OR and undefined parts, and class-hierarchy questions go to a
 * SuperClassReasoner. The public TypeRange overloads first turn one side into a TypeCombination
 * through ToTypeCombination. The TypeCombination overloads then switch on the runtime variant of
 * both sides and pass them to private overloads chosen by the matched static types. Those helpers
 * call back into the public TypeCombination overloads for each member until two single types meet,
 * where native types are compared by fixed tables and entity types by IRI equality and the
 * reasoner.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyteza.Kim.Common.Rfc3987;
using Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.Exceptions;
using Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.ParsingModel.Types;
using static Cyteza.Kim.Vocabularies.Predefined.Vocabularies;

namespace Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.Extractors.Types
{
    public static class TypeRangeComparison
    {
        /// <summary>
        /// Does a bidirectional comparison and returns true if both ranges are equal.
        /// </summary>
        public static bool AreEquivalent(
            TypeRange t1,
            TypeRange t2,
            SuperClassReasoner subToSuperRelations)
        {
            // Equivalence is containment in both directions, each range being converted to a
            // combination in turn. Example: SingleTypeRange(Int32) against SingleTypeRange(Int64)
            // gives true for Int32 in Int64 but false for Int64 in Int32, so the result is false.
            return
                IsSubsetOrEqual(t1, t2, subToSuperRelations) &&
                IsSubsetOrEqual(t2, t1, subToSuperRelations);
        }

        public static bool IsSubsetOrEqual(
            TypeRange subsetTypeRange,
            TypeRange supersetTypeRange,
            SuperClassReasoner subToSuperRelations)
        {
            // The range is wrapped in a one-element array because ToTypeCombination maps each
            // range to exactly one combination, and First takes that single result; an unknown
            // range variant throws here when First enumerates it.
            return IsSubsetOrEqual(
                ToTypeCombination(new []{subsetTypeRange}).First(),
                supersetTypeRange,
                subToSuperRelations);
        }

        /// <summary>
        /// Is the provided type combination equal or a subset of the provided range?
        /// </summary>
        public static bool IsSubsetOrEqual(
            TypeCombination specificationsTypeCombination,
            TypeRange typeRange,
            SuperClassReasoner subToSuperRelations)
        {
            // The pattern variables sub and super carry concrete static types, so each call below
            // binds to the matching private overload at compile time; a new variant needs cases
            // here, in AreOverlapping and in ToTypeCombination, or it ends in
            // UnhandledTypeException.
            switch (specificationsTypeCombination)
            {
                case AndCombination sub:
                    switch (typeRange)
                    {
                        case AndTypeRange super:
                            // Every range of super must be in the subset
                            return IsSubSetOrEqualDelegate(sub, super, subToSuperRelations);
                        case OrTypeRange super:
                            // One range of super must be in the subset
                            return IsSubSetOrEqualDelegate(sub, super, subToSuperRelations);
                        case SingleTypeRange super:
                            return IsSubSetOrEqualDelegate(sub, super, subToSuperRelations);
                        // An undefined superset range contains any combination, whatever its
                        // shape.
                        case UndefinedRange _:
                            return true;
                        default:
                            throw new UnhandledTypeException($"Unhandled type in {nameof(IsSubsetOrEqual)}, {typeRange}.");
                    }
                case OrCombination sub:
                    switch (typeRange)
                    {
                        case AndTypeRange super:
                            // Every range of super must be in the subset
                            return IsSubSetOrEqualDelegate(sub, super, subToSuperRelations);
                        case OrTypeRange super:
                            // One range of super must be in the subset
                            return IsSubSetOrEqualDelegate(sub, super, subToSuperRelations);
                        case SingleTypeRange super:
                            return IsSubSetOrEqualDelegate(sub, super, subToSuperRelations);
                        case UndefinedRange _:
                            return true;
                        default:
                            throw new UnhandledTypeException($"Unhandled type in {nameof(IsSubsetOrEqual)}, {typeRange}.");
                    }
                case SingleType sub:
                    switch (typeRange)
                    {
                        case AndTypeRange super:
                            // Every range of super must be in the subset
                            return IsSubSetOrEqualDelegate(sub, super, subToSuperRelations);
                        case OrTypeRange super:
                            // One range of super must be in the subset
                            return IsSubSetOrEqualDelegate(sub, super, subToSuperRelations);
                        case SingleTypeRange super:
                            return IsSubSetOrEqualDelegate(sub, super, subToSuperRelations);
                        case UndefinedRange _:
                            return true;
                        default:
                            throw new UnhandledTypeException($"Unhandled type in {nameof(IsSubsetOrEqual)}, {typeRange}.");
                    }
                // An undefined combination is contained only in an undefined range and in no
                // defined range, unlike the overlap check where Undefined always yields true.
                case Undefined _: return typeRange is UndefinedRange;
                default:
                    throw new UnhandledTypeException($"Unhandled type in {nameof(IsSubsetOrEqual)}, {specificationsTypeCombination}.");
            }
        }
        
        /// <summary>
        /// The second argument becomes the combination and the first stays a range, in the order
        /// the TypeCombination overload takes them.
        /// </summary>
        public static bool AreOverlapping(
            TypeRange t1,
            TypeRange t2,
            SuperClassReasoner subToSuperRelations)
        {
            return AreOverlapping(
                ToTypeCombination(new []{t2}).First(),
                t1,
                subToSuperRelations);
        }

        /// <summary>
        /// Is the previously defined value allowed for the template provided by the type?
        /// It is allowed if the types overlap.
        /// </summary>
        public static bool AreOverlapping(
            TypeCombination t1,
            TypeRange t2,
            SuperClassReasoner subToSuperRelations)
        {
            // The reasoner is rejected here when null, before any dispatch; the subset path has no
            // such check.
            subToSuperRelations = subToSuperRelations ?? throw new ArgumentNullException(nameof(subToSuperRelations));
            switch (t1)
            {
                case AndCombination sub:
                    switch (t2)
                    {
                        case AndTypeRange super:
                            return ValidateTypeOverlaps(sub, super, subToSuperRelations);
                        case OrTypeRange super:
                            return ValidateTypeOverlaps(sub, super, subToSuperRelations);
                        case SingleTypeRange super:
                            return ValidateTypeOverlaps(sub, super, subToSuperRelations);
                        // An undefined range overlaps with every combination.
                        case UndefinedRange _:
                            return true;
                        default:
                            throw new UnhandledTypeException($"Unhandled type in {nameof(AreOverlapping)}, {t2}.");
                    }
                case OrCombination sub:
                    switch (t2)
                    {
                        case AndTypeRange super:
                            return ValidateTypeOverlaps(sub, super, subToSuperRelations);
                        case OrTypeRange super:
                            return ValidateTypeOverlaps(sub, super, subToSuperRelations);
                        case SingleTypeRange super:
                            return ValidateTypeOverlaps(sub, super, subToSuperRelations);
                        case UndefinedRange _:
                            return true;
                        default:
                            throw new UnhandledTypeException($"Unhandled type in {nameof(AreOverlapping)}, {t2}.");
                    }
                case SingleType sub:
                    switch (t2)
                    {
                        case AndTypeRange super:
                            return ValidateTypeOverlaps(sub, super, subToSuperRelations);
                        case OrTypeRange super:
                            return ValidateTypeOverlaps(sub, super, subToSuperRelations);
                        case SingleTypeRange super:
                            return ValidateTypeOverlaps(sub, super, subToSuperRelations);
                        case UndefinedRange _:
                            return true;
                        default:
                            throw new UnhandledTypeException($"Unhandled type in {nameof(AreOverlapping)}, {t2}.");
                    }
                // An undefined combination overlaps with any range, defined or not.
                case Undefined _:
                    return true;
                default:
                    throw new UnhandledTypeException($"Unhandled type in {nameof(AreOverlapping)}, {t1}.");
            }
        }
        
        /// <summary>
        /// Are the provided classes in the same class hierarchy?
        /// True if a class hierarchy relation exists (subclass or superclass) between them.
        /// </summary>
        public static bool AreInSameHierarchy(Iri iri1, Iri iri2, SuperClassReasoner subToSuperRelations)
        {
            subToSuperRelations = subToSuperRelations ?? throw new ArgumentNullException(nameof(subToSuperRelations));
            // The reasoner relation is directional, so it is queried in both argument orders; the
            // result is true if either IRI stands in that relation to the other.
            return subToSuperRelations.IsSubclassHierarchyRelation(iri1, iri2) || 
                   subToSuperRelations.IsSubclassHierarchyRelation(iri2, iri1);
        }

        #region subset calculation helper methods
        /// <summary>
        /// AND against AND: each member of the superset must contain at least one member of the
        /// subset. Example: sub {A, B} and super {A'} with A a subclass of A' gives true, even
        /// though B is never checked against anything.
        /// </summary>
        private static bool IsSubSetOrEqualDelegate(AndCombination sub, AndTypeRange super, SuperClassReasoner subToSuperRelations)
            => super.Types.All(tr => sub.Types.Any(sr => IsSubsetOrEqual(sr, tr, subToSuperRelations)));
        /// <summary>
        /// OR against AND: the whole OR combination, with all its alternatives, must be contained
        /// in every member of the AND range.
        /// </summary>
        private static bool IsSubSetOrEqualDelegate(OrCombination sub, AndTypeRange super, SuperClassReasoner subToSuperRelations)
            => super.Types.All(t => IsSubsetOrEqual(sub, t, subToSuperRelations));
        /// <summary>
        /// A single type must be contained in every member of the AND range.
        /// </summary>
        private static bool IsSubSetOrEqualDelegate(SingleType sub, AndTypeRange super, SuperClassReasoner subToSuperRelations)
            => super.Types.All(t => IsSubsetOrEqual(sub, t, subToSuperRelations));
        /// <summary>
        /// AND against OR gives true when each AND member lies within the OR range as a whole, or
        /// when the whole AND combination lies within one OR alternative.
        /// </summary>
        private static bool IsSubSetOrEqualDelegate(AndCombination sub, OrTypeRange super, SuperClassReasoner subToSuperRelations)
            => sub.Types.All(tr => IsSubsetOrEqual(tr, super, subToSuperRelations)) || 
               super.Types.Any(tr => IsSubsetOrEqual(sub, tr, subToSuperRelations));
        /// <summary>
        /// OR against OR: every alternative of the subset must fit the OR range, each one possibly
        /// in a different alternative.
        /// </summary>
        private static bool IsSubSetOrEqualDelegate(OrCombination sub, OrTypeRange super, SuperClassReasoner subToSuperRelations)
            => sub.Types.All(sr => IsSubsetOrEqual(sr, super, subToSuperRelations));
        /// <summary>
        /// A single type needs to fit only one alternative of the OR range.
        /// </summary>
        private static bool IsSubSetOrEqualDelegate(SingleType sub, OrTypeRange super, SuperClassReasoner subToSuperRelations)
            => super.Types.Any(tr => IsSubsetOrEqual(sub, tr, subToSuperRelations));
        /// <summary>
        /// Every member of the AND combination must be contained in the single range.
        /// </summary>
        private static bool IsSubSetOrEqualDelegate(AndCombination sub, SingleTypeRange super, SuperClassReasoner subToSuperRelations)
            => sub.Types.All(sr => IsSubsetOrEqual(sr, super, subToSuperRelations));
        /// <summary>
        /// Every alternative must fit. Example: OR {Int16, String} against Int32: Int16 fits but
        /// String does not, so the result is false.
        /// </summary>
        private static bool IsSubSetOrEqualDelegate(OrCombination sub, SingleTypeRange super, SuperClassReasoner subToSuperRelations)
            => sub.Types.All(sr => IsSubsetOrEqual(sr, super, subToSuperRelations));
        /// <summary>
        /// This leaf comparison can succeed only for native-to-native and entity-to-entity pairs;
        /// mixed pairs or other type information classes fall out of the switches and return false.
        /// </summary>
        private static bool IsSubSetOrEqualDelegate(SingleType sub, SingleTypeRange super, SuperClassReasoner subToSuperRelations)
        {
            switch (super.Type)
            {
                case NativeTypeInformation superType:
                    switch (sub.Type)
                    {
                        case NativeTypeInformation subType:
                            // Equal type objects count as contained before the widening table
                            // below is consulted.
                            if (super.Type == sub.Type)
                            {
                                return true;
                            }
                            switch (subType.TypeEnum)
                            {
                                // None reaching this point is treated as an invalid state and
                                // throws instead of returning false.
                                case NativeTypes.None: throw new InvalidOperationException("Type should not be none at this point");
                                // String, Int64, Float, Double, Bool and DateTime are never
                                // contained in a different native type, because only an equal type
                                // passed the check above.
                                case NativeTypes.String: return false;
                                // Example: SByte against Int32 returns true; SByte against Byte
                                // reaches the default and returns false.
                                case NativeTypes.SByte:
                                    switch (superType.TypeEnum)
                                    {
                                        case NativeTypes.Int16: 
                                        case NativeTypes.Int32: 
                                        case NativeTypes.Int64: return true;
                                        default: return false;
                                    }
                                // The Byte table also accepts SByte as a superset.
                                case NativeTypes.Byte:
                                    switch (superType.TypeEnum)
                                    {
                                        case NativeTypes.SByte: 
                                        case NativeTypes.Int16: 
                                        case NativeTypes.UInt16: 
                                        case NativeTypes.Int32: 
                                        case NativeTypes.Uint32: 
                                        case NativeTypes.Int64: 
                                        case NativeTypes.UInt64: return true;
                                        default: return false;
                                    }
                                case NativeTypes.Int16:
                                    switch (superType.TypeEnum)
                                    {
                                        case NativeTypes.Int32:
                                        case NativeTypes.Int64: return true;
                                        default: return false;
                                    }
                                case NativeTypes.UInt16:
                                    switch (superType.TypeEnum)
                                    {
                                        case NativeTypes.Int16: 
                                        case NativeTypes.Int32: 
                                        case NativeTypes.Uint32: 
                                        case NativeTypes.Int64: 
                                        case NativeTypes.UInt64: return true;
                                        default: return false;
                                    }
                                case NativeTypes.Int32:
                                    // Int32 fits only in Int64.
                                    return superType.TypeEnum == NativeTypes.Int64;
                                // Uint32 fits in Int32, Int64 or UInt64.
                                case NativeTypes.Uint32:
                                    switch (superType.TypeEnum)
                                    { 
                                        case NativeTypes.Int32: 
                                        case NativeTypes.Int64: 
                                        case NativeTypes.UInt64: return true;
                                    default: return false;
                                    }
                                case NativeTypes.Int64:
                                    return false;
                                case NativeTypes.UInt64:
                                    // UInt64 fits only in Int64.
                                    return superType.TypeEnum == NativeTypes.Int64;
                                case NativeTypes.Float:
                                    return false;
                                case NativeTypes.Double:
                                    return false;
                                case NativeTypes.Bool:
                                    return false;
                                case NativeTypes.DateTime:
                                    return false;
                                // Enum values not listed above throw rather than defaulting to
                                // false.
                                default: throw new UnhandledTypeException($"Unhandled type in {nameof(IsSubSetOrEqualDelegate)}, {subType.TypeEnum}.");
                            }
                    }
                    // Reached only when the subset type is not native, because every native path
                    // above returns or throws; it leads to false.
                    break;
                case KimEntityTypeInformation superEntityType:
                    switch (sub.Type)
                    {
                        case KimEntityTypeInformation subType:
                            // Entity types are compared by their IRIs.
                            return IsSubSetOrEqualDelegate(subType.IRI, superEntityType.IRI, subToSuperRelations);
                    }
                    // Reached when the subset is not an entity type, giving false.
                    break;
            }
            return false;
        }
        
        private static bool IsSubSetOrEqualDelegate(Iri specClassIri, Iri rangeClassIri, SuperClassReasoner subToSuperRelations)
        {
            // Equal IRIs are contained without asking the reasoner. Otherwise the relation is
            // queried only with the subset IRI first, so this is a one-way test, unlike
            // AreInSameHierarchy.
            return specClassIri == rangeClassIri || 
                    subToSuperRelations.IsSubclassHierarchyRelation(specClassIri, rangeClassIri);
        }
        #endregion
        
        #region type overlap calculation helper methods
        /// <summary>
        /// All template ranges are lists of possible types which have to be in the definitions range.
        /// </summary>
        /// <param name="t1">the first value</param>
        /// <param name="t2">the second value</param>
        private static bool ValidateTypeOverlaps(AndCombination t1, AndTypeRange t2, SuperClassReasoner subToSuperRelations)
            => t2.Types.Any(tr => t1.Types.Any(sr => AreOverlapping(sr, tr, subToSuperRelations)));
        /// <summary>
        /// Overlap with an AND range needs only one member to overlap the whole OR combination,
        /// while containment needs all of them.
        /// </summary>
        private static bool ValidateTypeOverlaps(OrCombination t1, AndTypeRange t2, SuperClassReasoner subToSuperRelations)
            => t2.Types.Any(t => AreOverlapping(t1, t, subToSuperRelations));
        /// <summary>
        /// A single type overlaps an AND range when it overlaps any one of its members.
        /// </summary>
        private static bool ValidateTypeOverlaps(SingleType t1, AndTypeRange t2, SuperClassReasoner subToSuperRelations)
            => t2.Types.Any(t => AreOverlapping(t1, t, subToSuperRelations));
        /// <summary>
        /// In contrast to all template ranges being AND, definition ranges can be or-related.
        /// In the end they are a list of possible type combinations which have to be in the template type range.
        /// </summary>
        private static bool ValidateTypeOverlaps(TypeCombination t1, OrTypeRange t2, SuperClassReasoner subToSuperRelations)
            => t2.Types.Any(t => AreOverlapping(t1, t, subToSuperRelations));
        /// <summary>
        /// In this case both are lists of possible types.
        /// At least one combination of the values has to meet the requirements.
        /// </summary>
        private static bool ValidateTypeOverlaps(AndCombination t1, SingleTypeRange t2, SuperClassReasoner subToSuperRelations)
            => t1.Types.Any(sr => AreOverlapping(sr, t2, subToSuperRelations));
        /// <summary>
        /// Similar to above. 
        /// Both are defining what types are fulfilled/expected.
        /// At least one needs to be found in the template because both can be defined in different ways.
        /// </summary>
        private static bool ValidateTypeOverlaps(OrCombination t1, SingleTypeRange t2, SuperClassReasoner subToSuperRelations)
            => t1.Types.Any(sr => AreOverlapping(sr, t2, subToSuperRelations));
        /// <summary>
        /// This case is slightly different because in its two single types, the types could be in one hierarchy,
        /// which means they overlap. Or the hierarchies are different and they do not overlap.
        /// </summary>
        private static bool ValidateTypeOverlaps(SingleType t1, SingleTypeRange t2, SuperClassReasoner subToSuperRelations)
        {
            // Here t2 is the range and t1 the combination; the local names spec and range come
            // from t2 and t1 respectively. Native types overlap when equal or when they are the
            // Int32 and Uint32 pair in either order.
            switch (t2.Type)
            {
                case NativeTypeInformation spec:
                    switch (t1.Type)
                    {
                        case NativeTypeInformation range:
                            if (t2.Type == t1.Type)
                            {
                                return true;
                            }

                            // Example: an Int32 value against a Uint32 range overlaps. Int16
                            // against Int32 does not overlap here, although the subset table
                            // treats Int16 as contained in Int32.
                            if (spec.TypeEnum == NativeTypes.Uint32 && range.TypeEnum == NativeTypes.Int32)
                            {
                                return true;
                            }

                            return spec.TypeEnum == NativeTypes.Int32 && range.TypeEnum == NativeTypes.Uint32;
                        default:
                            // A native range never overlaps an entity or other type.
                            return false;
                    }
                case KimEntityTypeInformation spec:
                    switch (t1.Type)
                    {
                        case KimEntityTypeInformation range:
                            // The range-side IRI goes in as the first argument and the
                            // combination-side IRI as the second.
                            return ValidateKimTypeOverlapsAccordingToHardcodedRules(
                                    spec.IRI,
                                    range.IRI,
                                    subToSuperRelations);
                        default:
                            return false;
                    }
                default:
                    // A range whose type is neither native nor entity never overlaps.
                    return false;
            }
        }
        
        /// <summary>
        /// For entity IRIs, containment under Device or ModuleArchetype is tested first as an
        /// exclusion rule, and only then is a hierarchy relation checked.
        /// </summary>
        private static bool ValidateKimTypeOverlapsAccordingToHardcodedRules(
            Iri t1,
            Iri t2,
            SuperClassReasoner subToSuperRelations)
        {
            // Both reference IRIs are resolved from the predefined vocabulary on every call.
            var deviceIri = Vocabularies.Predefined.Vocabularies.Iri(KNXv2Core.Device);
            var moduleArchetypeIri = Vocabularies.Predefined.Vocabularies.Iri(KNXv2Core.ModuleArchetype);
            
            // Two devices or two module archetypes do not overlap
            if (
                (
                    subToSuperRelations.IsSubclassHierarchyRelation(t1, deviceIri) &&
                    subToSuperRelations.IsSubclassHierarchyRelation(t2, deviceIri)
                )|| 
                (
                    subToSuperRelations.IsSubclassHierarchyRelation(t1, moduleArchetypeIri) &&
                    subToSuperRelations.IsSubclassHierarchyRelation(t2, moduleArchetypeIri)
                )
            )
            {
                // This exclusion runs before the equality test, so two identical IRIs that both
                // stand in relation to Device, or both to ModuleArchetype, still return false.
                return false;
            }
            
            // Every class in same hierarchy overlap 
            return subToSuperRelations.IsSubclassHierarchyRelation(t1, t2) || 
                   subToSuperRelations.IsSubclassHierarchyRelation(t2, t1) ||
                   t1 == t2;
        }
        #endregion
        
        /// <summary>
        /// If a relation is defined to be overlapping with e.g. multiple ranges,
        /// then all types of those ranges are valid and overlapping.
        /// It can not be defined that some parameter has to overlap with all ranges.
        /// Also it can not be defined that a value has to be in a value of all given types.
        /// </summary>
        /// <param name="typeCombination">combination/list of ranges</param>
        /// <returns>all type combinations</returns>
        private static IEnumerable<TypeCombination> ToTypeCombination(IEnumerable<TypeRange> typeCombination)
        {
            // Each range maps to exactly one combination, and AND and OR ranges convert their
            // members recursively. SelectMany is lazy, so UnhandledTypeException surfaces only
            // when the result is enumerated, for example by First in the public overloads.
            return typeCombination.SelectMany(t =>
            {
                switch (t)
                {
                    case SingleTypeRange r:
                        return new List<TypeCombination> {new SingleType(r.Type)};
                    case AndTypeRange r:
                        // The nested member conversion is passed on as a lazy sequence, so an
                        // unknown variant among the members is reported only when that sequence is
                        // enumerated.
                        return new List<TypeCombination> {new AndCombination(ToTypeCombination(r.Types))};
                    case OrTypeRange r:
                        return new List<TypeCombination> {new OrCombination(ToTypeCombination(r.Types))};
                    case UndefinedRange _:
                        // An undefined range becomes an Undefined combination, which the dispatch
                        // switches handle separately from the defined variants.
                        return new List<TypeCombination> {new Undefined()};
                    default:
                        throw new UnhandledTypeException("Unhandled type in ToTypeCombination.");
                }
            });
        }

    }
}
