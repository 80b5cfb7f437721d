/*
 * Builds and simplifies type-range trees. CalculateTypeRange wraps the target types of the given
 * specifications in an Or combination, or Undefined when there are none. It converts that
 * combination tree node for node into Single, And, Or and Undefined ranges and then flattens it.
 * ToSimplestForm takes an existing range, uses a SuperClassReasoner to drop And members that
 * another member is a subset of or equal to, and flattens again. Flattening splices an And inside
 * an And, or an Or inside an Or, into its parent, and unwraps a top-level And or Or that has one
 * member.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.ParsingModel.ClassInfo;
using Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.ParsingModel.Types;

namespace Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.Extractors.Types
{
    public static class TypeRangeExtractor
    {
        public static TypeRange CalculateTypeRange(IEnumerable<TypeSpecificationPart> typeSpecifications)
        {
            return ToTypeRange(CalculateTypeCombination(typeSpecifications));
        }

        /// <summary>
        /// Redundant And members are removed first, and then whatever the reduction rebuilt is
        /// flattened.
        /// </summary>
        public static TypeRange ToSimplestForm(TypeRange typeRange, SuperClassReasoner superClassReasoner)
        {
            return SimplifyTypeRange(ReduceIntersectedTypes(typeRange, superClassReasoner));
        }

        public static TypeCombination CalculateTypeCombination(IEnumerable<TypeSpecificationPart> typeSpecifications)
        {
            // Each specification contributes its TargetType with no de-duplication, so repeats
            // stay as separate Or members.
            var types = typeSpecifications.Select(t => t.TargetType).ToList();

            if (!types.Any())
            {
                return new Undefined();
            }

            // Even a single type is wrapped in an Or. The top-level simplification in ToTypeRange
            // later unwraps a one-member Or into that member.
            return new OrCombination(types);
        }

        private static TypeRange ToTypeRange(TypeCombination typeCombination)
        {
            var typeRange = typeCombination switch
            {
                SingleType singleType => (TypeRange)new SingleTypeRange(singleType.Type),
                AndCombination andCombination => new AndTypeRange(andCombination.Types.SelectMany(e => ToTypeRange(new List<TypeCombination> { e }))),
                OrCombination orCombination => new OrTypeRange(orCombination.Types.SelectMany(e => ToTypeRange(new List<TypeCombination> { e }))),
                Undefined _ => new UndefinedRange(),
                _ => throw new ArgumentOutOfRangeException(nameof(typeCombination), typeCombination, null)
            };

            return SimplifyTypeRange(typeRange);
        }

        /// <summary>
        /// Each combination becomes exactly one range, so the output keeps the shape and member
        /// count of the input.
        /// </summary>
        private static IEnumerable<TypeRange> ToTypeRange(IEnumerable<TypeCombination> typeCombination)
        {
            return typeCombination.SelectMany(t =>
                t switch
                {
                    SingleType singleType => new List<TypeRange> { new SingleTypeRange(singleType.Type) },
                    AndCombination andCombination => new List<TypeRange> { new AndTypeRange(ToTypeRange(andCombination.Types)) },
                    OrCombination orCombination => new List<TypeRange> { new OrTypeRange(ToTypeRange(orCombination.Types)) },
                    Undefined _ => new List<TypeRange> { new UndefinedRange() },
                    _ => throw new ArgumentOutOfRangeException(nameof(t), t, null)
                }
            );
        }

        /// <summary>
        /// Example: Or(A, Or(B, C)) becomes Or(A, B, C), and Or(A) becomes A. An And or Or with no
        /// members makes First throw InvalidOperationException.
        /// </summary>
        private static TypeRange SimplifyTypeRange(TypeRange typeRange)
        {
            return typeRange switch
            {
                SingleTypeRange singleTypeRange => new SingleTypeRange(singleTypeRange.Type),
                AndTypeRange andTypeRange => Check(SimplifyTypeRange(andTypeRange.Types, andTypeRange.GetType()), l => new AndTypeRange(l)),
                OrTypeRange orTypeRange => Check(SimplifyTypeRange(orTypeRange.Types, orTypeRange.GetType()), l => new OrTypeRange(l)),
                UndefinedRange _ => new UndefinedRange(),
                _ => throw new ArgumentOutOfRangeException(nameof(typeRange), typeRange, null)
            };

            // Materialises the lazy sequence once, so the count check and the result use the same
            // items.
            static TypeRange Check(IEnumerable<TypeRange> x, Func<List<TypeRange>, TypeRange> combine)
            {
                var toList = x.ToList();
                if (toList.Count > 1)
                {
                    return combine(toList);
                }
                return toList.First();
            }
        }

        /// <summary>
        /// previous is the kind of the enclosing composite. A child of the same kind is spliced in,
        /// and a child of the other kind is kept as a node whose own children are flattened against
        /// its kind. Only the top-level call unwraps one-member composites, so And(Or(A)) ends as
        /// Or(A), not A.
        /// </summary>
        private static IEnumerable<TypeRange> SimplifyTypeRange(IEnumerable<TypeRange> typeRanges, Type previous)
        {
            return typeRanges.SelectMany(t => t switch
            {
                SingleTypeRange singleTypeRange => new List<TypeRange> { new SingleTypeRange(singleTypeRange.Type) },
                AndTypeRange andTypeRange when previous == typeof(AndTypeRange) => SimplifyTypeRange(andTypeRange.Types, previous),
                OrTypeRange orTypeRange when previous == typeof(OrTypeRange) => SimplifyTypeRange(orTypeRange.Types, previous),
                AndTypeRange andTypeRange => new List<TypeRange> { new AndTypeRange(SimplifyTypeRange(andTypeRange.Types, andTypeRange.GetType())) },
                OrTypeRange orTypeRange => new List<TypeRange> { new OrTypeRange(SimplifyTypeRange(orTypeRange.Types, orTypeRange.GetType())) },
                UndefinedRange _ => new List<TypeRange> { new UndefinedRange() },
                _ => throw new ArgumentOutOfRangeException(nameof(t), t, null)
            });
        }

        /// <summary>
        /// Only And ranges are reduced. An Or is rebuilt with its members as they are, without
        /// looking inside them.
        /// </summary>
        private static TypeRange ReduceIntersectedTypes(TypeRange typeRange, SuperClassReasoner superClassReasoner)
        {
            return typeRange switch
            {
                SingleTypeRange singleTypeRange => singleTypeRange,
                AndTypeRange andTypeRange => ReduceIntersectedTypes(andTypeRange.Types.ToList(), superClassReasoner),
                OrTypeRange orTypeRange => new OrTypeRange(orTypeRange.Types),
                UndefinedRange _ => new UndefinedRange(),
                _ => throw new ArgumentOutOfRangeException(nameof(typeRange), typeRange, null)
            };
        }

        private static TypeRange ReduceIntersectedTypes(ICollection<TypeRange> andTypeRange, SuperClassReasoner superClassReasoner)
        {
            // outer is a fixed snapshot used for indexing. Removals happen only on newAndType, so
            // the loop indices stay valid.
            var outer = andTypeRange.ToList();
            var newAndType = new List<TypeRange>(outer);

            for (var i = 0; i < outer.Count - 1; i++)
            {
                for (var j = i + 1; j < outer.Count; j++)
                {
                    var left = outer[i];
                    var right = outer[j];

                    //Hack to ignore already removed elements.
                    if (!(newAndType.Contains(left) && newAndType.Contains(right))) continue;

                    // If IsSubsetOrEqual(Dog, Animal) holds for the pair (Dog, Animal), Animal is
                    // removed and Dog kept. When both directions hold, this branch runs first, so
                    // the left member survives.
                    if (TypeRangeComparison.IsSubsetOrEqual(left, right, superClassReasoner))
                    {
                        newAndType.Remove(right);
                    }
                    else if(TypeRangeComparison.IsSubsetOrEqual(right, left, superClassReasoner))
                    {
                        newAndType.Remove(left);
                    }
                }
            }

            if (newAndType.Count == 0)
            {
                throw new InvalidOperationException("BUG: Reduced AND types to 0 which should be impossible.");
            }

            // A single survivor is returned on its own, reduced further, rather than wrapped in an
            // And. Every survivor is reduced again, so nested Ands shrink too.
            return newAndType.Count == 1
                ? ReduceIntersectedTypes(newAndType.First(), superClassReasoner)
                : new AndTypeRange(newAndType.Select(t => ReduceIntersectedTypes(t, superClassReasoner)).ToList());
        }
    }
}
