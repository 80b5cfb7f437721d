namespace Pellabex.Binary.Layout.Tokens
{
	/// <summary>
	/// Represents type of a tag
	/// </summary>
	public enum TagType
	{
		/// <summary>
		/// Element tag e.g. 0x0100 - <see cref="Pellabex.Binary.Layout.ElementTag"/>
		/// </summary>
		Element,

		/// <summary>
		/// Attribiute tag e.g. 0xa001 - <see cref="Pellabex.Binary.Layout.AttributeTag"/>
		/// </summary>
		Attribiute,

		/// <summary>
		/// Instruction tag e.g. 0xe101 - <see cref="Pellabex.Binary.Layout.InstructionTag"/> 
		/// </summary>
		Instruction
	}
}
