namespace Pellabex.Binary.Layout
{
	/// <summary>
	/// Represents bits of instructions element. See page 164.
	/// </summary>
	public enum InstructionBits
	{
		INSTRUCTION = 0xff00, //instruction category
		INSTRUCTION_CHILD_END = 0x00, //not parent
		INSTRUCTION_CHILD_SEQUENCE = 0x01, //parent element containing subelement list
		INSTRUCTION_CHILD_SET = 0x02, //parent element containing bitfield list
		INSTRUCTION_COMBINED = 0x04, //element merged with next bitfield element
		INSTRUCTION_LARGE_COUNT = 0x08, //Large count = 2 byte
	}
}
