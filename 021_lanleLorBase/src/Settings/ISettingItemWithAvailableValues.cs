/*
 * Exposes the allowed string values for a setting item.
 */
using System.Collections.Generic;

namespace lanleLor.Base.Settings
{
	public interface ISettingItemWithAvailableValues
	{
		IEnumerable<string> AllowedValues { get; }
	}
}
