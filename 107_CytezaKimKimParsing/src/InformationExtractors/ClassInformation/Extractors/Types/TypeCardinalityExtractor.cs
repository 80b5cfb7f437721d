/*
 * Derives cardinality bounds for a property, each tied to a type range, from parsed constraints,
 * and reduces several of them to one. CalculateCardinalities groups type specification parts by
 * the simplest form of their type range and intersects the bounds within each group.
 * ExtractCardinalityFrom reads the raw bounds of a single constraint.
 * CalculateMostGenericCardinality repeatedly combines every pair, normalises the set through
 * OptimizeTypes and stops once the set stops changing, returning the entry whose range contains
 * every other. All helpers are stateless and compare ranges through the given SuperClassReasoner.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyteza.Kim.Common;
using Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.ParsingModel.ClassInfo;
using Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.ParsingModel.Types;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Constraints;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Interfaces;
using Cyteza.Kim.KimParsing.Util;

namespace Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.Extractors.Types;

public static class TypeCardinalityExtractor {

    /// <summary>
    /// Runs to a fixed point. Each round combines every unordered pair of the current set, adds the
    /// results to the set and re-optimises it. The loop ends when Equals reports the new set equal
    /// to the previous one.
    /// </summary>
    public static Cardinality CalculateMostGenericCardinality(IEnumerable<Cardinality> cardinalities, SuperClassReasoner superClassReasoner) {
        EquatableHashSet<Cardinality> previousState = OptimizeTypes(cardinalities.ToList(), superClassReasoner);
        EquatableHashSet<Cardinality> newState = null;
        do {
            // On the first pass newState is still null, so the round starts from the optimised
            // input. Later rounds start from the set the previous round produced.
            previousState = newState ?? previousState;

            List<Cardinality> newCardinalities = GetAllPairs(previousState.ToList())
                .Select((p) => CombineCardinalityPair(p.Item1, p.Item2, superClassReasoner))
                .ToList();

            newState = OptimizeTypes(previousState
                    .Concat(newCardinalities)
                    .ToList(),
                superClassReasoner);
        } while (!previousState.Equals(newState));

        return FindCardinalityWithMostGenericTypeSpecification(newState, superClassReasoner);
    }

    public static (uint lowerCardinality, uint upperCardinality) ExtractCardinalityFrom<TFiller, TElement, TTypeConstraint>(
        CardinalityConstraint<TFiller, TElement> cardinalityConstraint, TTypeConstraint typeConstraint
    ) where TTypeConstraint : ITypeConstraint<TFiller, TElement> {
        // A missing upper bound means unbounded (uint.MaxValue), and a missing lower bound means
        // zero, so the result is always a full closed interval.
        uint? upperBound = cardinalityConstraint.GetBounds(typeConstraint.LogicalCombinationOf).upperBound ?? uint.MaxValue;
        uint? lowerBound = cardinalityConstraint.GetBounds(typeConstraint.LogicalCombinationOf).lowerBound ?? 0;

        return (lowerBound.Required(), upperBound.Required());
    }

    public static IEnumerable<Cardinality> CalculateCardinalities(
        IEnumerable<TypeSpecificationPart> typeSpecifications, SuperClassReasoner superClassReasoner
    ) => typeSpecifications
        .GroupBy(t => TypeRangeExtractor.ToSimplestForm(TypeRangeExtractor.CalculateTypeRange(new List<TypeSpecificationPart> { t }), superClassReasoner))
        .Select(grouping => {
            // Every part in a group shares one simplified type range, so its bounds are
            // intersected under that shared key.
            List<TypeSpecificationPart> settingsForType = grouping.ToList();
            return MergeCardinalities(grouping.Key, settingsForType.Select(g => g.CardinalityPart));
        });

    /// <summary>
    /// Equivalent ranges are merged first, so MergeDisjointTypes never sees two entries whose
    /// ranges are equivalent.
    /// </summary>
    private static EquatableHashSet<Cardinality> OptimizeTypes(ICollection<Cardinality> allCardinalities, SuperClassReasoner superClassReasoner)
        => new EquatableHashSet<Cardinality>(
            MergeDisjointTypes(
                    MergeDuplicateTypes(allCardinalities, superClassReasoner),
                    superClassReasoner
                )
        );

    /// <summary>
    /// Each entry is replaced by one entry holding the strictest bounds of all entries equivalent
    /// to it. stillToCheck is a fixed snapshot, so later iterations still match against the
    /// original entries and not against merged ones.
    /// </summary>
    private static ICollection<Cardinality> MergeDuplicateTypes(ICollection<Cardinality> allCardinalities, SuperClassReasoner superClassReasoner) {
        List<Cardinality> result = new(allCardinalities);
        List<Cardinality> stillToCheck = new(allCardinalities);

        foreach (var c1 in stillToCheck) {
            List<Cardinality> toReduce = stillToCheck.Where(c2 =>
                TypeRangeComparison.AreEquivalent(c1.TypeRange, c2.TypeRange, superClassReasoner)).ToList();

            // toReduce can be empty only if a range is not equivalent to itself. In that case the
            // entry stays in the result untouched.
            if (toReduce.Any()) {
                result.RemoveAll(a => toReduce.Contains(a));
                result.Add(MergeToStrictestCardinalities(toReduce));
            }
        }
        return result;
    }

    /// <summary>
    /// Splits entries into those that contain or equal another entry (overlapping) and those left
    /// pairwise unrelated. The unrelated ones are folded into one entry with summed bounds.
    /// </summary>
    private static List<Cardinality> MergeDisjointTypes(ICollection<Cardinality> allCardinalities, SuperClassReasoner superClassReasoner) {
        List<Cardinality> potentiallyDisjoint = new(allCardinalities);
        List<Cardinality> overlapping = new();

        bool valid = false;
        // Each false result from ValidateNext moves at least one entry out of potentiallyDisjoint,
        // so the list shrinks until no related pair remains.
        while (!valid) {
            valid = ValidateNext(potentiallyDisjoint, overlapping, superClassReasoner);
        }

        if (potentiallyDisjoint.Count > 0) {
            // Both sums use long, and each is capped at uint.MaxValue. For example, lower bounds 3
            // and 4 give 7, while upper bounds uint.MaxValue and 5 give uint.MaxValue.
            Cardinality otherwiseCardinality = new(
                TypeRangeExtractor.ToSimplestForm(
                    new AndTypeRange(
                        potentiallyDisjoint
                            .Select(
                                c => c.TypeRange)
                    ),
                    superClassReasoner
                ),
                (uint) Math.Min(potentiallyDisjoint.Sum(c => (long) c.LowerBound), uint.MaxValue),
                (uint) Math.Min(potentiallyDisjoint.Sum(c => (long) c.UpperBound), uint.MaxValue)
            );
            overlapping.Add(otherwiseCardinality);
            return overlapping;
        }

        return overlapping;
    }

    /// <summary>
    /// Scans a copy so that the live list can be edited. It handles the first related pair it
    /// finds, then returns false so the caller rescans from the start. It returns true when no pair
    /// is related, which covers lists of zero or one entry.
    /// </summary>
    private static bool ValidateNext(List<Cardinality> potentiallyDisjoint, List<Cardinality> overlapping, SuperClassReasoner superClassReasoner) {
        List<Cardinality> copiedDisjoints = new List<Cardinality>(potentiallyDisjoint);
        for (int i = 0; i < copiedDisjoints.Count - 1; i++) {
            for (int j = i + 1; j < copiedDisjoints.Count; j++) {
                var disjoint1 = copiedDisjoints[i];
                var disjoint2 = copiedDisjoints[j];


                // Equivalence is tested first so that an equivalent pair moves both entries rather
                // than one.
                if (TypeRangeComparison.AreEquivalent(disjoint1.TypeRange, disjoint2.TypeRange, superClassReasoner)) {
                    potentiallyDisjoint.Remove(disjoint2);
                    potentiallyDisjoint.Remove(disjoint1);
                    overlapping.Add(disjoint2);
                    overlapping.Add(disjoint1);
                    return false;
                } else if (TypeRangeComparison.IsSubsetOrEqual(disjoint1.TypeRange, disjoint2.TypeRange, superClassReasoner)) {
                    potentiallyDisjoint.Remove(disjoint2);
                    overlapping.Add(disjoint2);
                    return false;
                } else if (TypeRangeComparison.IsSubsetOrEqual(disjoint2.TypeRange, disjoint1.TypeRange, superClassReasoner)) {
                    potentiallyDisjoint.Remove(disjoint1);
                    overlapping.Add(disjoint1);
                    return false;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Keeps the first entry's range and intersects the bounds, so [2,10] and [3,8] give [3,8]. It
    /// is called only with a non-empty collection, because First would throw on an empty one.
    /// </summary>
    private static Cardinality MergeToStrictestCardinalities(ICollection<Cardinality> cardinalities) {
        return new Cardinality(cardinalities.First().TypeRange, cardinalities.Max(c => c.LowerBound), cardinalities.Min(c => c.UpperBound));
    }

    /// <summary>
    /// An empty set means nothing is known, so it returns an undefined range with bounds 0 to
    /// uint.MaxValue. Otherwise it returns the first entry whose range is equivalent to, or a
    /// superset of, every entry. If no entry qualifies, First throws InvalidOperationException.
    /// </summary>
    private static Cardinality FindCardinalityWithMostGenericTypeSpecification(ICollection<Cardinality> cardinalities, SuperClassReasoner superClassReasoner) {
        if (cardinalities.Count == 0) {
            return new Cardinality(new UndefinedRange(), 0, uint.MaxValue);
        }

        if (cardinalities.Count == 1) {
            return cardinalities.First();
        }

        return cardinalities.Where(c1 =>
            cardinalities.All(c2 =>
                TypeRangeComparison.AreEquivalent(c1.TypeRange, c2.TypeRange, superClassReasoner) || TypeRangeComparison.IsSubsetOrEqual(c2.TypeRange, c1.TypeRange, superClassReasoner)
            )
        ).First();
    }

    /// <summary>
    /// Four cases are checked in order. Equivalent ranges intersect their bounds. If one range
    /// contains the other, the wider entry keeps its upper bound and takes the larger lower bound,
    /// so Dog [1,1] with Animal [0,5] gives Animal [1,5]. Overlapping ranges take the larger lower
    /// bound and the summed upper bound. Unrelated ranges sum both bounds. For example, [1,2] and
    /// [2,3] give [2,5] when the ranges overlap and [3,5] when they are unrelated.
    /// </summary>
    private static Cardinality CombineCardinalityPair(Cardinality c1, Cardinality c2, SuperClassReasoner superClassReasoner) {
        if (TypeRangeComparison.AreEquivalent(c1.TypeRange, c2.TypeRange, superClassReasoner)) {
            return new Cardinality(c1.TypeRange, Math.Max(c1.LowerBound, c2.LowerBound), Math.Min(c1.UpperBound, c2.UpperBound));
        }

        if (TypeRangeComparison.IsSubsetOrEqual(c1.TypeRange, c2.TypeRange, superClassReasoner)) {
            return c2 with {
                LowerBound = Math.Max(c1.LowerBound, c2.LowerBound)
            };
        }

        if (TypeRangeComparison.IsSubsetOrEqual(c2.TypeRange, c1.TypeRange, superClassReasoner)) {
            return c1 with {
                LowerBound = Math.Max(c1.LowerBound, c2.LowerBound)
            };
        }

        if (TypeRangeComparison.AreOverlapping(c1.TypeRange, c2.TypeRange, superClassReasoner)) {
            return new Cardinality(
                TypeRangeExtractor.ToSimplestForm(
                    new OrTypeRange(new[] { c1.TypeRange, c2.TypeRange }),
                    superClassReasoner
                ),
                Math.Max(c1.LowerBound, c2.LowerBound), SaturatingAdd(c1.UpperBound, c2.UpperBound)
            );
        }

        return new Cardinality(
            TypeRangeExtractor.ToSimplestForm(
                new OrTypeRange(new[] { c1.TypeRange, c2.TypeRange }),
                superClassReasoner
            ),
            SaturatingAdd(c1.LowerBound, c2.LowerBound), SaturatingAdd(c1.UpperBound, c2.UpperBound)
        );
    }


    /// <summary>
    /// Adds in ulong so the sum cannot wrap, then caps it, so uint.MaxValue + 1 stays
    /// uint.MaxValue.
    /// </summary>
    private static uint SaturatingAdd(uint a, uint b) => (uint) Math.Min((ulong) a + b, uint.MaxValue);

    /// <summary>
    /// Returns all n(n-1)/2 unordered pairs with i &lt; j. Three entries give (0,1), (0,2) and
    /// (1,2), and fewer than two entries give none.
    /// </summary>
    private static ICollection<(Cardinality, Cardinality)> GetAllPairs(List<Cardinality> cardinalities) {
        List<(Cardinality, Cardinality)> result = new List<(Cardinality, Cardinality)>();
        for (int i = 0; i < cardinalities.Count - 1; i++) {
            for (int j = i + 1; j < cardinalities.Count; j++) {
                var c1 = cardinalities[i];
                var c2 = cardinalities[j];
                result.Add((c1, c2));
            }
        }

        return result;
    }

    private static Cardinality MergeCardinalities(TypeRange typeRange, IEnumerable<CardinalityPart> cardinalities) {
        cardinalities = cardinalities ?? throw new ArgumentNullException(nameof(cardinalities));
        // The parts are materialised because they are enumerated again when building the error
        // message.
        cardinalities = cardinalities.ToList();

        uint lowerBound = 0;
        uint upperBound = uint.MaxValue;

        // Starts from [0, uint.MaxValue] and narrows the interval with each part. For example,
        // [1,5] then [3,9] gives [3,5], and no parts at all leave the full range.
        foreach (CardinalityPart cardinalityPart in cardinalities) {

            // A part must intersect the running interval. With a running interval of [3,5], a part
            // [6,7] fails because 6 > 5, and the message then lists every part in the group.
            bool overlappingCardinalities = lowerBound <= cardinalityPart.UpperBound && cardinalityPart.LowerBound <= upperBound;
            if (!overlappingCardinalities) {
                string ranges = string.Join(",",
                    cardinalities.Select(ci => $"[{ci.LowerBound} , {ci.UpperBound}]")
                );
                throw new InvalidOperationException($@"
                     Consistency error in cardinalities, found cardinalities for the same property/class that don't overlap
                     {ranges}
                 ");
            }

            lowerBound = Math.Max(lowerBound, cardinalityPart.LowerBound);
            upperBound = Math.Min(upperBound, cardinalityPart.UpperBound);
        }

        return new Cardinality
        (
            typeRange,
            lowerBound,
            upperBound
        );
    }
}
