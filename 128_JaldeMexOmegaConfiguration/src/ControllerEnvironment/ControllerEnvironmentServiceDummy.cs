/*
 * A file-free substitute for ControllerEnvironmentService: Environment lives in a field starting
 * at the zero value of the enum, and LoadConfiguration and SaveConfiguration do nothing.
 */
using System;
using JaldeMex.Omega.Configuration.ControllerEnvironment.Config;

namespace JaldeMex.Omega.Configuration.ControllerEnvironment
{
	public sealed class ControllerEnvironmentServiceDummy : IControllerEnvironmentService
	{
		public ControllerEnvironmentType Environment
		{
			get
			{
				return this.environment;
			}
			set
			{
				this.environment = value;
			}
		}

		public void LoadConfiguration()
		{
		}

		public void SaveConfiguration()
		{
		}

		private ControllerEnvironmentType environment;
	}
}
