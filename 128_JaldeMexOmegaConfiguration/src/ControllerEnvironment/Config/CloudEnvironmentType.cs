namespace JaldeMex.Omega.Configuration.ControllerEnvironment.Config
{
    /// <summary>
    /// Environnement Type.
    /// </summary>
    public enum CloudEnvironmentType
    {
        /// <summary>
        /// Production Environment.
        /// </summary>
        Production,

        /// <summary>
        /// Quality Assurance Environment.
        /// </summary>
        QualityAssurance,

        /// <summary>
        /// Test Environment.
        /// </summary>
        Test,

        /// <summary>
        /// Pre-Production Environment.
        /// </summary>
        PreProduction,
        /// <summary>
        /// Simulator Environment.
        /// </summary>
        Simulator
    }
}
