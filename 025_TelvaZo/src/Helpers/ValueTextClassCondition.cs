/*
 * Comparison rules for a value: equal, equal-or-smaller or equal-or-greater.
 */
namespace TelvaZo.Helpers
{
    public enum ValueTextClassCondition : int
    {
        Equals = 0,
        EqualsOrSmaller = 1,
        EqualsOrGreater = 2
    }
}
