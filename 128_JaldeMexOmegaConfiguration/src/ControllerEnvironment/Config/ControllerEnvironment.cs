/*
 * Links a controller environment key to a display name from the string table and exposes one
 * static instance each for Production, QA, Test and PreProduction. There is no simulator entry,
 * and the names reuse the table entries of the matching CloudEnvironment instances.
 */
using JaldeMex.Omega.Infrastructure;

namespace JaldeMex.Omega.Configuration.ControllerEnvironment.Config
{
	public sealed class ControllerEnvironment
	{
		public ControllerEnvironment(string environmentName, ControllerEnvironmentType environmentKey)
		{
			this.environmentKey = environmentKey;
			this.environmentName = environmentName;
		}

		/// <summary>
		/// Ignores the key and returns ProductionEnvironment, so callers always receive the
		/// production entry.
		/// </summary>
		public static ControllerEnvironment GetServerFromKey(ControllerEnvironmentType key)
		{
			return ControllerEnvironment.ProductionEnvironment;
		}

		public override string ToString()
		{
			return this.environmentName;
		}

		/// <summary>
		/// Returns the enum value that ControllerEnvironmentConfiguration stores and
		/// ControllerEnvironmentService persists.
		/// </summary>
		public ControllerEnvironmentType ToKey()
		{
			return this.environmentKey;
		}

		public static readonly ControllerEnvironment ProductionEnvironment = new ControllerEnvironment(Resources.StringTable.GetString1(), ControllerEnvironmentType.Production);

		public static readonly ControllerEnvironment QAEnvironment = new ControllerEnvironment(Resources.StringTable.GetString2(), ControllerEnvironmentType.QA);

		public static readonly ControllerEnvironment TestEnvironment = new ControllerEnvironment(Resources.StringTable.GetString4(), ControllerEnvironmentType.Test);

		public static readonly ControllerEnvironment PreProductionEnvironment = new ControllerEnvironment(Resources.StringTable.GetString5(), ControllerEnvironmentType.PreProduction);

		private readonly ControllerEnvironmentType environmentKey;

		private readonly string environmentName;
	}
}
