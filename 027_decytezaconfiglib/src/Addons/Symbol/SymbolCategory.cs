/*
 * Lists the symbol categories as byte values, each tagged with a localization key. None is 0 and
 * All is 1, and the rest follow in declaration order, so Alarm is 2 and Vertical is 17.
 */
using de.cyteza.config_lib.Core.Attribute;
using System;

namespace de.cyteza.config_lib.Addons.Symbol
{
	[Serializable()]
	public enum SymbolCategory : byte
	{
		[Localization( "#symbol.Category.None" )]
		None = 0,
		[Localization( "#symbol.Category.All" )]
		All = 1,

		/// <summary>
		/// SymbolCategoryEntity.CompareTo sorts by these numbers, so inserting or reordering
		/// members changes that sort order and the stored values.
		/// </summary>
		[Localization( "#symbol.Category.Alarm" )]
		Alarm,

		[Localization( "#symbol.Category.Building" )]
		Building,

		[Localization( "#symbol.Category.Device" )]
		Device,

		[Localization( "#symbol.Category.General" )]
		General,

		[Localization( "#symbol.Category.HeatingAirCondition" )]
		HeatingAirCondition,

		[Localization( "#symbol.Category.Household" )]
		Household,

		[Localization( "#symbol.Category.Lights" )]
		Lights,

		[Localization( "#symbol.Category.Misc" )]
		Misc,

		[Localization( "#symbol.Category.Multimedia" )]
		Multimedia,

		[Localization( "#symbol.Category.Notifications" )]
		Notifications,

		[Localization( "#symbol.Category.Outside" )]
		Outside,

		[Localization( "#symbol.Category.Status" )]
		Status,

		[Localization( "#symbol.Category.Switch" )]
		Switch,

		[Localization( "#symbol.Category.Weather" )]
		Weather,

		[Localization( "#symbol.Category.WindowCovering" )]
		WindowCovering,

		[Localization( "#symbol.Category.Vertical" )]
		Vertical
	}
}
