using System.Runtime.InteropServices;

internal class FlaggedHandle : IDeletable
{
	private unsafe NativeFlags2* target;

	private bool flag;

	public unsafe FlaggedHandle(NativeFlags2* target, [MarshalAs(UnmanagedType.U1)] bool flag)
	{
		this.target = target;
		this.flag = flag;
	}
}
