/*
 * The JSON payload that ControllerEnvironmentService encrypts; Newtonsoft writes the enum as a
 * number by default, so its member values must stay fixed for saved files to read back.
 */
namespace JaldeMex.Omega.Configuration.ControllerEnvironment.Config
{
	public class ControllerEnvironmentConfiguration
	{
		public ControllerEnvironmentType ControllerEnvironment
		{
			get
			{
				return this.controllerEnvironment;
			}
			set
			{
				this.controllerEnvironment = value;
			}
		}

		private ControllerEnvironmentType controllerEnvironment;
	}
}
