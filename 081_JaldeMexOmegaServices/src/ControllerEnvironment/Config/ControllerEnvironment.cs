/*
 * Pairs a display name with a ControllerEnvironmentType key. The four static instances are the
 * shared named environments, ToString gives the name and ToKey gives the key.
 */
namespace JaldeMex.Omega.Services.ControllerEnvironment.Config
{
    public sealed class ControllerEnvironment
    {
        /// <summary>
        /// Equals is not overridden, so two instances built with the same name and key are not
        /// equal. Use these shared instances, or compare their ToKey() results.
        /// </summary>
        public static readonly ControllerEnvironment ProductionEnvironment = new ControllerEnvironment("Production", ControllerEnvironmentType.Production);
        public static readonly ControllerEnvironment QAEnvironment = new ControllerEnvironment("QA", ControllerEnvironmentType.QA);
        public static readonly ControllerEnvironment TestEnvironment = new ControllerEnvironment("Test", ControllerEnvironmentType.Test);
        public static readonly ControllerEnvironment PreProductionEnvironment = new ControllerEnvironment("Pre-production", ControllerEnvironmentType.PreProduction);


        private readonly ControllerEnvironmentType _environmentKey;
        private readonly string _environmentName;

        public ControllerEnvironment(string environmentName, ControllerEnvironmentType environmentKey)
        {
            _environmentKey = environmentKey;
            _environmentName = environmentName;
        }

        public static ControllerEnvironment GetServerFromKey(ControllerEnvironmentType key)
        {
            return key == ControllerEnvironmentType.Production
                ? ProductionEnvironment
                : ProductionEnvironment;
        }

        /// <summary>
        /// Returns the display name, for example "Pre-production" for PreProductionEnvironment.
        /// </summary>
        public override string ToString()
        {
            return _environmentName;
        }

        public ControllerEnvironmentType ToKey()
        {
            return _environmentKey;
        }
    }
}
