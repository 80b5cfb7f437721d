/*
 * The JSON payload of CloudEnvironmentService; Newtonsoft writes the enum as a number by default,
 * so renumbering its members changes how saved files read back.
 */
namespace JaldeMex.Omega.Configuration.ControllerEnvironment.Config
{
	public class CloudEnvironmentConfiguration
	{
		public CloudEnvironmentType CloudEnvironment
		{
			get
			{
				return this.cloudEnvironment;
			}
			set
			{
				this.cloudEnvironment = value;
			}
		}

		private CloudEnvironmentType cloudEnvironment;
	}
}
