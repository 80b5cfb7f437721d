/*
 * Stores custom parameter values per device, keyed first by an integer device id and then by a
 * string widget group id. Set inserts or updates an entry, and Get reads one back through out
 * parameters. The two Remove overloads delete either one entry or a whole device. Every lookup
 * uses FirstOrDefault, so only the first match for an id is ever read or changed.
 */
using System.Collections.Generic;
using System.Linq;

namespace JaldeMex.Omega.Common.Controls.Parameters
{
	public class DeviceCustomParameters
	{
		public List<DeviceCustomParameter> Devices { get; set; }

		public DeviceCustomParameters()
		{
			Devices = new List<DeviceCustomParameter>( );
		}

		/// <summary>
		/// This is an upsert. An unknown device id creates a new device entry, while a known one
		/// only has its name overwritten. The widget group is then either updated in place or
		/// appended. Two calls with the same ids leave one entry that holds the second call's
		/// values.
		/// </summary>
		public void Set(int deviceId, string deviceName, string widgetGroupId, int parameterValue, string parameterDisplayValue, string parameterDescription)
		{
			var device = Devices.FirstOrDefault(p => p.Id == deviceId);
			if (device == null)
			{
				device = new DeviceCustomParameter
				{
					Id = deviceId,
					Name = deviceName
				};
				Devices.Add(device);
			}
			else
			{
				device.Name = deviceName;
			}

			var widgetGroup = device.WidgetGroups.FirstOrDefault(p => p.Id == widgetGroupId);
			if (widgetGroup != null)
			{
				widgetGroup.Value = parameterValue;
				widgetGroup.DisplayValue = parameterDisplayValue;
				widgetGroup.Description = parameterDescription;
			}
			else
			{
				device.WidgetGroups.Add(new DeviceWidgetGroup
				{
					Id = widgetGroupId,
					Value = parameterValue,
					DisplayValue = parameterDisplayValue,
					Description = parameterDescription
				});
			}
		}

		/// <summary>
		/// On any miss it returns false with a value of -1 and a null display value, so callers
		/// must check the result rather than the out values.
		/// </summary>
		public bool Get(int deviceId, string widgetGroupId, out int parameterValue, out string parameterDisplayValue)
		{
			parameterValue = -1;
			parameterDisplayValue = null;

			var device = Devices.FirstOrDefault(p => p.Id == deviceId);
			if (device == null)
			{
				return false;
			}

			var widgetGroup = device.WidgetGroups.FirstOrDefault(p => p.Id == widgetGroupId);
			if (widgetGroup == null)
			{
				return false;
			}

			parameterValue = widgetGroup.Value;
			parameterDisplayValue = widgetGroup.DisplayValue;
			return true;
		}

		public void Remove(int deviceId, string widgetGroupId)
		{
			var device = Devices.FirstOrDefault(p => p.Id == deviceId);
			if (device == null)
			{
				return;
			}

			var widgetGroup = device.WidgetGroups.FirstOrDefault(p => p.Id == widgetGroupId);
			if (widgetGroup != null)
			{
				device.WidgetGroups.Remove(widgetGroup);
			}

			// Remove unnecessary device from the list
			if (device.WidgetGroups.Count == 0)
			{
				Devices.Remove(device);
			}
		}

		public void Remove(int deviceId)
		{
			var device = Devices.FirstOrDefault(p => p.Id == deviceId);
			if (device != null)
			{
				Devices.Remove(device);
			}
		}
	}

	public class DeviceWidgetGroup
	{
		public string Id { get; set; }
		public int Value { get; set; }
		public string DisplayValue { get; set; }
		public string Description { get; set; }
	}
}
