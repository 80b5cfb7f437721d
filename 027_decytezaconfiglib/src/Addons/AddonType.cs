/*
 * Lists the add-on kinds as byte values, each tagged with a localization key; None has an empty
 * key.
 */
using System;
using de.cyteza.config_lib.Core.Attribute;

namespace de.cyteza.config_lib.Addons
{
	[Serializable()]
	public enum AddonType : byte
	{
		[Localization( "" )]
		None = 0,

		[Localization( "#qplugin.tpl" )]
		PlugIn,

		[Localization( "#system.menuimg" )]
		Symbols,

		[Localization( "#system.devicetpl" )]
		Template
	}
}
