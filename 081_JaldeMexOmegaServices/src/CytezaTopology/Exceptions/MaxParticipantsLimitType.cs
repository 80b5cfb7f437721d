namespace JaldeMex.Omega.Services.CytezaTopology.Exceptions
{
    /// <summary>
    /// The exception for Max Participants Limit Type
    /// </summary>
    public enum MaxParticipantsLimitType
    {
        /// <summary>
        /// The Line
        /// </summary>
        Line,

        /// <summary>
        /// The segment.
        /// </summary>
        Segment,

        /// <summary>
        /// The integrator version.
        /// </summary>
        IntegratorVersion
    }
}
