namespace JaldeMex.Omega.Configuration.ControllerEnvironment.Config
{
    /// <summary>
    /// Environnement Type.
    /// </summary>
    public enum ControllerEnvironmentType
    {
        /// <summary>
        /// Production Environment.
        /// </summary>
        Production,

        /// <summary>
        /// Quality Assurance Environment.
        /// </summary>
        QA,

        /// <summary>
        /// Test Environment.
        /// </summary>
        Test,

        /// <summary>
        /// Pre-Production Environment.
        /// </summary>
        PreProduction
    }
}
