/*
 * Pairs each cloud environment key with a display name from the string table, with one shared
 * static instance per environment. ToString returns the name for display, and ToKey returns the
 * enum value that CloudEnvironmentConfiguration stores.
 */
namespace JaldeMex.Omega.Configuration.ControllerEnvironment.Config
{
	public sealed class CloudEnvironment
	{
		public CloudEnvironment(string environmentName, CloudEnvironmentType environmentKey)
		{
			this.environmentKey = environmentKey;
			this.environmentName = environmentName;
		}

		/// <summary>
		/// Returns ProductionEnvironment whatever key is passed, so every lookup yields the
		/// production entry.
		/// </summary>
		public static CloudEnvironment GetServerFromKey(CloudEnvironmentType key)
		{
			return CloudEnvironment.ProductionEnvironment;
		}

		public override string ToString()
		{
			return this.environmentName;
		}

		public CloudEnvironmentType ToKey()
		{
			return this.environmentKey;
		}

		/// <summary>
		/// The instances are built in declaration order when the class is first touched, and each
		/// reads its name from the string table at that moment.
		/// </summary>
		public static readonly CloudEnvironment ProductionEnvironment = new CloudEnvironment(Resources.StringTable.GetString1(), CloudEnvironmentType.Production);

		public static readonly CloudEnvironment QAEnvironment = new CloudEnvironment(Resources.StringTable.GetString2(), CloudEnvironmentType.QualityAssurance);

		public static readonly CloudEnvironment SimulatorEnvironment = new CloudEnvironment(Resources.StringTable.GetString3(), CloudEnvironmentType.Simulator);

		public static readonly CloudEnvironment TestEnvironment = new CloudEnvironment(Resources.StringTable.GetString4(), CloudEnvironmentType.Test);

		public static readonly CloudEnvironment PreProductionEnvironment = new CloudEnvironment(Resources.StringTable.GetString5(), CloudEnvironmentType.PreProduction);

		private readonly CloudEnvironmentType environmentKey;

		private readonly string environmentName;
	}
}
