/*
 * Loads optional support settings once, when the class is first used, from a JSON file under the
 * machine-wide application data folder. A missing file, a null result or any exception leaves the
 * default GodModeSettings in place, and failures are logged instead of thrown.
 */
using System;
using System.IO;
using Newtonsoft.Json;
using NLog;

namespace JaldeMex.Omega.Configuration.GodMode
{
	public static class GodMode
	{
		public static GodModeSettings Settings
		{
			get
			{
				return GodMode.settings;
			}
		}

		static GodMode()
		{
			try
			{
				string text = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), Resources.StringTable.GetString0());
				if (File.Exists(text))
				{
					GodModeSettings godModeSettings = JsonConvert.DeserializeObject<GodModeSettings>(File.ReadAllText(text));
					if (godModeSettings != null)
					{
						GodMode.settings = godModeSettings;
					}
				}
			}
			catch (Exception ex)
			{
				GodMode.logger.Error<Exception>(ex);
			}
		}

		/// <summary>
		/// Field initializers run before the static constructor body, so the logger and the default
		/// settings exist before the file is read.
		/// </summary>
		private static readonly Logger logger = LogManager.GetCurrentClassLogger();

		private static readonly GodModeSettings settings = new GodModeSettings();
	}
}
