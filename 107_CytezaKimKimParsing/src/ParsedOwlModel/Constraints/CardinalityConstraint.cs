/*
 * Base class for cardinality constraints, storing a lower and upper bound for each logical
 * combination of elements. Fillers are first turned into combinations by the processor a subclass
 * supplies, then merged into the bounds dictionary. Adding the same combination again narrows its
 * bounds: the higher lower bound and the lower upper bound are kept, and a
 * LogicalInconsistencyException is raised if the lower bound then exceeds the upper. A null bound
 * means no limit on that side.
 */
namespace Cyteza.Kim.KimParsing.ParsedOwlModel.Constraints;

using Cyteza.Kim.Common.Exceptions;
using Cyteza.Kim.Common.LogicalCombinationOf;
using Cyteza.Kim.OWL2Reasoner;

public abstract class CardinalityConstraint<TFiller, TElement>
    : Interfaces.ICardinalityConstraint<TFiller, TElement>
{
    /// <summary>
    /// Whether two adds merge depends on whether the dictionary treats their combinations as equal
    /// keys.
    /// </summary>
    private readonly Dictionary<LogicalCombinationOf<TElement>, Bounds> bounds;
    private readonly Func<TFiller, LogicalCombinationOf<TElement>> fillerProcessor;

    public abstract bool Satisfies(IOWLIndividual individual);

    public CardinalityConstraint(Func<TFiller, LogicalCombinationOf<TElement>> fillerProcessor)
    {
        this.fillerProcessor = fillerProcessor;

        this.bounds =
            new Dictionary<LogicalCombinationOf<TElement>, Bounds>();
    }

    protected CardinalityConstraint(
        Func<TFiller, LogicalCombinationOf<TElement>> fillerProcessor,
        Dictionary<LogicalCombinationOf<TElement>, Bounds> bounds)
    {
        this.fillerProcessor = fillerProcessor;
        // Keeps the given dictionary as is, so the caller and this instance share one bounds
        // table.
        this.bounds = bounds;
    }

    public IEnumerable<LogicalCombinationOf<TElement>> ConstrainedCombinations => this.bounds.Keys;

    /// <summary>
    /// An unknown combination returns (null, null), which looks the same as a known one with no
    /// limits.
    /// </summary>
    public (uint? lowerBound, uint? upperBound) GetBounds(
        LogicalCombinationOf<TElement> constrainedCombination)
    {
        if (this.bounds.TryGetValue(constrainedCombination, out var tuple))
        {
            return (tuple.LowerBound, tuple.UpperBound);
        }
        else
        {
            return (null, null);
        }
    }

    public void Add(TFiller filler, uint? lowerBound, uint? upperBound = null)
    {
        // Converts the filler with the subclass processor, then merges as if the combination had
        // been passed in directly.
        var fillerTransformation = this.fillerProcessor(filler);
        this.Add(fillerTransformation, lowerBound, upperBound);
    }

    public void Add(LogicalCombinationOf<TElement> element, uint? lowerBound, uint? upperBound)
    {
        if (!this.bounds.TryGetValue(element, out var tuple))
        {
            // A combination seen for the first time is stored with its bounds exactly as given.
            this.bounds.Add(element, new Bounds(lowerBound, upperBound));
        }
        else
        {
            // A missing existing bound simply takes the new one, so null never overrides a set
            // value.
            if (tuple.LowerBound is null)
            {
                tuple.LowerBound = lowerBound;
            }
            else if (lowerBound is not null)
            {
                // Example: stored (2, 5), then Add(3, null) gives (3, 5); Add(null, 4) then gives
                // (3, 4); Add(6, null) gives 6 > 4 and throws.
                tuple.LowerBound = Math.Max(tuple.LowerBound.Value, lowerBound.Value);
            }

            if (tuple.UpperBound is null)
            {
                tuple.UpperBound = upperBound;
            }
            else if (upperBound is not null)
            {
                tuple.UpperBound = Math.Min(tuple.UpperBound.Value, upperBound.Value);
            }

            if (tuple.LowerBound is not null && tuple.UpperBound is not null && tuple.LowerBound > tuple.UpperBound)
            {
                throw new LogicalInconsistencyException(
                    "Conflicting bounds detected. Lowerbound strictly higher than upperbound.");
            }
        }
    }

    /// <summary>
    /// Mutable so that a merge updates the stored entry in place without writing it back to the
    /// dictionary.
    /// </summary>
    protected class Bounds
    {
        public Bounds(uint? lowerBound, uint? upperBound)
        {
            this.LowerBound = lowerBound;
            this.UpperBound = upperBound;
        }

        public uint? LowerBound { get; set; }

        public uint? UpperBound { get; set; }
    }
}
