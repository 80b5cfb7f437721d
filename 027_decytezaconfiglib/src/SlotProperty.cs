/*
 * Names the slot properties, with Unknown as 0 and the rest numbered 1 to 5.
 */
using System;

namespace de.cyteza.config_lib
{
	[Serializable()]
	public enum SlotProperty
	{
		Unknown = 0,
		Init,
		Min,
		Max,
		Steps,
		List
	}
}
