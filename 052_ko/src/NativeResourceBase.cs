/// <summary>
/// Empty base for native-resource wrappers. It carries one static Enabled flag, shared by all
/// subclasses and starting true.
/// </summary>
internal class NativeResourceBase
{
	public NativeResourceBase()
	{
	}

	public static bool Enabled = true;
}
