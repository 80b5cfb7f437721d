/*
 * The rest of LicenseManager (its native half is not in the first commit): the attached dongles
 * and the check that only assemblies signed like this one call it.
 */
using System.Linq;
using System.Reflection;

public partial class LicenseManager
{
	private static string[] GetDongleIds()
	{
		return NativeMethods.GetDongleIds();
	}

	private static void RefreshDongle(string dongleId)
	{
		NativeMethods.RefreshDongle(dongleId);
	}

	private static void VerifyCaller(Assembly caller)
	{
		byte[] own = Assembly.GetExecutingAssembly().GetName().GetPublicKeyToken() ?? new byte[0];
		byte[] theirs = caller.GetName().GetPublicKeyToken() ?? new byte[0];
		if (!own.SequenceEqual(theirs))
		{
			throw new LicenseException("Caller not permitted: " + caller.GetName().Name);
		}
	}
}
