/*
 * Keeps custom parameter values per device and widget group as one JSON blob stored in the current
 * installation. Each public helper operation does a full round trip. Load reads the blob bytes,
 * decodes them as UTF-8 and deserializes them into DeviceCustomParameters. The requested Set, Get
 * or Remove is applied to that object, and mutating calls pass it to Save, which writes indented
 * JSON back under the same blob name. Nothing is cached between calls, so each call starts from
 * the last saved state.
 */
using System.Collections.Generic;
using Welsaria.Omega.Core.Design;
using Welsaria.Omega.Core.Model;
using Newtonsoft.Json;
using System.Text;

namespace JaldeMex.Omega.Common.Controls.Parameters
{
	public class DeviceCustomParameter
	{		
		/// <summary>
		/// Id of device
		/// </summary>
		public int Id { get; set;}

		/// <summary>
		/// Name of device
		/// </summary>
		public string Name { get; set;}

		/// <summary>
		/// List of widget in device
		/// </summary>
		public List<DeviceWidgetGroup> WidgetGroups { get; set;}

		/// <summary>
		/// With a public parameterless constructor, Json.NET builds the object here first. A JSON
		/// record that lacks WidgetGroups therefore keeps this empty list.
		/// </summary>
		public DeviceCustomParameter ()
		{
			WidgetGroups = new List<DeviceWidgetGroup> ();
		}
	}
}

namespace JaldeMex.Omega.Common.Controls.Parameters
{
	/// <summary>
	/// Helper for DeviceCustomParameter
	/// </summary>
	public class DeviceCustomParameterHelper
	{
		/// <summary>
		/// Every device's data lives under this single key. Renaming it would leave existing blobs
		/// in saved installations unread.
		/// </summary>
		private const string DeviceBlobName = "devices-blob";
		
		/// <summary>
		/// Installation holding the parameters blob
		/// </summary>
		Installation installation;

		/// <summary>
		/// Constructor by default
		/// </summary>
		public DeviceCustomParameterHelper ()
		{
			// The installation is captured once. A helper created before another installation is
			// opened keeps reading and writing the one it captured.
			installation = InstallationDesigner.GetInstallation();
		}

		/// <summary>
		/// Update DeviceCustomParameter
		/// </summary>
		/// <param name="deviceId"></param>
		/// <param name="deviceName"></param>
		/// <param name="widgetGroupId"></param>
		/// <param name="parameterValue"></param>
        /// <param name="parameterDisplayValue"></param>
		/// <param name="parameterDescription"></param>
		public void SetParameter (int deviceId, string deviceName, string widgetGroupId,int parameterValue,string parameterDisplayValue, string parameterDescription)
		{
			// This is a read-modify-write of the whole blob. If two helpers interleave their Load
			// and Save calls, the later Save overwrites the earlier one's changes.
			var parameters = Load ();
            parameters.Set(deviceId, deviceName, widgetGroupId, parameterValue,parameterDisplayValue, parameterDescription);
            Save(parameters);
		}

		/// <summary>
		/// Get the value and the display value in DeviceCustomParameter
		/// </summary>
		/// <param name="deviceId">Id of device</param>
		/// <param name="widgetGroupId">Id of widget group</param>
		/// <param name="parameterValue">value of parameter</param>
        /// <param name="parameterDisplayValue">value of parameter to display</param>
        /// <returns></returns>
		public bool GetParameter (int deviceId, string widgetGroupId, out int parameterValue, out string parameterDisplayValue)
		{
			// Read-only: nothing is saved. When no blob exists, an empty collection is queried,
			// and the result depends on that collection's Get.
			var parameters = Load ();
            return parameters.Get(deviceId, widgetGroupId, out parameterValue, out parameterDisplayValue);
		}

        /// <summary>
        /// Remove widget group from DeviceCustomParameter
        /// </summary>
        /// <param name="deviceId">Id of device</param>
        /// <param name="widgetGroupId">Id of widget group</param>
        public void RemoveParameter(int deviceId, string widgetGroupId)
		{
			var parameters = Load ();
            parameters.Remove(deviceId, widgetGroupId);
            Save(parameters);
		}
		
		/// <summary>
		/// Remove device from DeviceCustomParameter
		/// </summary>
		/// <param name="deviceId">Id of device</param>
		public void RemoveDevice(int deviceId)
		{
			var parameters = Load ();
			parameters.Remove (deviceId);
			Save (parameters);
		}
				
		/// <summary>
		/// Return DeviceCustomParameter
		/// </summary>
		/// <returns></returns>
		private DeviceCustomParameters Load ()
		{
			// Both a null installation and a missing blob yield an empty collection. The first
			// SetParameter then creates the blob.
			var json = installation?.GetBlob(DeviceBlobName);
			if (json == null)
			{
				return new DeviceCustomParameters();
			}

            var jsonDataString = Encoding.UTF8.GetString(json);
            DeviceCustomParameters deviceCustomParameters = JsonConvert.DeserializeObject<DeviceCustomParameters>(jsonDataString);
            return deviceCustomParameters;
		}

		/// <summary>
		/// Save DeviceCustomParameter
		/// </summary>
		/// <param name="parameters">DeviceCustomParameter to save</param>
		private void Save (DeviceCustomParameters parameters)
		{
            // Indentation affects only the size and readability of the stored bytes, because Load
            // accepts any JSON layout. Like Load, this tolerates a null installation.
            string jsonResult = JsonConvert.SerializeObject(parameters, Formatting.Indented);
			byte[] jsonSerialize = Encoding.UTF8.GetBytes(jsonResult);
            installation?.SaveBlob(DeviceBlobName, jsonSerialize);
		}
	}
}
