/*
 * The rest of DongleSession (its native half is not in the first commit): opens the licence
 * handle through the dongle library and reads its feature records.
 */
using System.Runtime.InteropServices;

internal partial class DongleSession
{
	public unsafe void Reload()
	{
		this.ReleaseHandle();
		this.handle = NativeMethods.CreateHandle(this.licensePath);
		this.opened = this.handle->Status == NativeLicenseHandle.NativeStatusCode.Success;
		this.lastErrorCode = (int)this.handle->Status;
		this.lastErrorMessage = this.handle->Status.ToString();
	}

	private unsafe void EnsureHandle()
	{
		if (this.handle == null)
		{
			this.Reload();
		}
	}

	internal static unsafe string ToManagedString(NativeName* name)
	{
		int length = 0;
		while (length < 56 && name->Text[length] != 0)
		{
			length++;
		}
		return DongleSession.utf8.GetString(name->Text, length);
	}

	private unsafe DongleSession.FeatureInfo FindFeature(string featureName)
	{
		this.EnsureHandle();
		for (int i = 0; i < this.handle->FeatureCount; i++)
		{
			DongleSession.FeatureInfo feature = new DongleSession.FeatureInfo(this.handle->Features + i);
			if (feature.Name == featureName)
			{
				return feature;
			}
		}
		return null;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public bool IsFeatureAvailable(string featureName)
	{
		DongleSession.FeatureInfo feature = this.FindFeature(featureName);
		return feature != null && feature.available;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe bool IsFeatureLicensed(string featureName)
	{
		return this.IsFeatureAvailable(featureName) && NativeMethods.CheckoutFeature(this.handle, featureName);
	}

	public int GetCounterValue(string limitName)
	{
		DongleSession.FeatureInfo feature = this.FindFeature(limitName);
		return feature != null && feature.hasLimit ? feature.limit : 0;
	}

	public unsafe NativeLicenseHandle.NativeStatusCode UpdateDongle(uint low, uint high, byte[] data)
	{
		this.EnsureHandle();
		return NativeMethods.UpdateDongle(this.handle, low, high, data);
	}
}
