/*
 * Enumerates safety assignments, with zero meaning unassigned.
 */
namespace Extension.NGFC.Model
{
    public enum AssignedSafetyType
    {
        Unused = 0,
        /// <summary>
        /// Alias of Unused; one switch cannot list both as cases, because they share 0.
        /// </summary>
        None = Unused,
        CentralSafety1 = 1,
        CentralSafety2 = 2,
        CentralSafety3 = 3,
        CentralSafety4 = 4,
        CentralSafety5 = 5,
        CentralSafety6 = 6,
        CentralSafety7 = 7,
        CentralSafety8 = 8,
        OutputSafety1 = 9,
        OutputSafety2 = 10,
        OutputForcedOperation2Bit = 11
    }
}
