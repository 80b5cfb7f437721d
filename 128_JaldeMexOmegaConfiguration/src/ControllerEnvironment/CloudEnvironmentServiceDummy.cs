/*
 * Stands in for CloudEnvironmentService without any file access: Environment is a plain field
 * starting at the zero value of the enum, and loading or saving does nothing.
 */
using System;
using Newtonsoft.Json;
using JaldeMex.Omega.Configuration.ControllerEnvironment.Config;

namespace JaldeMex.Omega.Configuration.ControllerEnvironment
{
	public sealed class CloudEnvironmentServiceDummy : ICloudEnvironmentService
	{
		public CloudEnvironmentType Environment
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

		private CloudEnvironmentType environment;
	}
}
