/*
 * Numbers reaction choices; values are not declared in numeric order, so Enum.GetValues lists
 * WorkingPosition (31) last.
 */
namespace Extension.NGFC.Model
{
    public enum ReactionType
    {
        NoReaction = 0,
        Up = 1,
        Down = 2,
        WorkingPosition = 31,
        Stop = 3,
        HeightAndSlatViaGroupObject = 8,
        OnlySlatViaGroupObject = 9,
        Position1 = 10,
        Position2 = 11,
        Position3 = 12,
        Position4 = 13,
        /// <summary>
        /// Scene n has code n + 13, so SceneAssignment5 is 18; no member has 4 to 7 or 30.
        /// </summary>
        SceneAssignment1 = 14,
        SceneAssignment2 = 15,
        SceneAssignment3 = 16,
        SceneAssignment4 = 17,
        SceneAssignment5 = 18,
        SceneAssignment6 = 19,
        SceneAssignment7 = 20,
        SceneAssignment8 = 21,
        SceneAssignment9 = 22,
        SceneAssignment10 = 23,
        SceneAssignment11 = 24,
        SceneAssignment12 = 25,
        SceneAssignment13 = 26,
        SceneAssignment14 = 27,
        SceneAssignment15 = 28,
        SceneAssignment16 = 29
    }
}
