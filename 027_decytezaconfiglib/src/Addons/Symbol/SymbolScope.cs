using Selsatia.Common.Core.Attribute;
using System;

namespace de.cyteza.config_lib.Addons.Symbol
{
	/// <summary>
	/// Describes the target/scope of a specific symbol in terms of picture collection 
	/// </summary>
	[Serializable()]public enum SymbolScope : byte
	{
		[Flag(false)]None = 0,

		[Label( "q" )]
		[Flag( false )]
		Folder,

		[Label( "mnu" )]
		[Flag( true )]
		Menu,

		[Label( "mytouch" )]
		[Flag( true )]
		MyTouch,

		[Flag( false )]
		Plugin,

		[Label( "tpl" )]
		[Flag( false )]
		Template,

		[Flag( true )]
		Badge,

		[Flag( false )]
		Color,

		[Flag( true )]
		Panel,
		
		[Flag( true )]
		Popup
	}
}
