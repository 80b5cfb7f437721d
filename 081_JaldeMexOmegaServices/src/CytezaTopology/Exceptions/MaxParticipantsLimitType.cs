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
        IntegratorVersion,

        // The names the topology screen (059) uses: a segment full of devices, the integrator
        // version's limit on devices.
        Topology = Segment,
        DeviceLimits = IntegratorVersion,
    }
}
