internal class ByteTagHandle : IValueMatcher
{
	private unsafe NativeComTarget* target;

	private byte tag;

	public unsafe ByteTagHandle(NativeComTarget* target, byte tag)
	{
		this.target = target;
		this.tag = tag;
	}
}
