/*
 * Builds a read-only view of one license from a DongleSession.LicenseInfo. Header fields are
 * copied directly. Each native feature record is classified through FeatureCatalog as a feature,
 * as a limit, or dropped when its name is unknown. Feature records become FeatureState entries
 * keyed by FeatureId, and limit records become LimitState entries keyed by LimitId.
 */
using System;
using System.Collections.Generic;

public class LicenseSnapshot
{
	private readonly Dictionary<FeatureCatalog.FeatureId, LicenseSnapshot.FeatureState> features;

	private readonly Dictionary<FeatureCatalog.LimitId, LicenseSnapshot.LimitState> limits;

	private LicenseSnapshot.LicenseMode mode;

	private readonly string customer;

	private readonly string version;

	private readonly string product;

	private readonly int daysLeft;

	private readonly string licenseId;

	public Dictionary<FeatureCatalog.FeatureId, LicenseSnapshot.FeatureState> Features
	{
		get
		{
			return this.features;
		}
	}

	public Dictionary<FeatureCatalog.LimitId, LicenseSnapshot.LimitState> Limits
	{
		get
		{
			return this.limits;
		}
	}

	/// <summary>
	/// Returns the mode boxed as an Enum.
	/// </summary>
	public Enum Mode
	{
		get
		{
			return this.mode;
		}
	}

	public string Customer
	{
		get
		{
			return this.customer;
		}
	}

	public string Product
	{
		get
		{
			return this.product;
		}
	}

	public string Version
	{
		get
		{
			return this.version;
		}
	}

	public int DaysLeft
	{
		get
		{
			return this.daysLeft;
		}
	}

	public string LicenseId
	{
		get
		{
			return this.licenseId;
		}
	}

	internal LicenseSnapshot(DongleSession.LicenseInfo info)
	{
		this.features = new Dictionary<FeatureCatalog.FeatureId, LicenseSnapshot.FeatureState>();
		this.limits = new Dictionary<FeatureCatalog.LimitId, LicenseSnapshot.LimitState>();
		// Any type other than Permanent becomes TimeLimited.
		LicenseSnapshot.LicenseMode licenseMode = (info.type != DongleSession.LicenseInfo.LicenseType.Permanent ? LicenseSnapshot.LicenseMode.TimeLimited : LicenseSnapshot.LicenseMode.Permanent);
		this.mode = licenseMode;
		this.customer = info.customer;
		this.version = info.version;
		this.daysLeft = info.daysLeft;
		this.product = info.product;
		this.licenseId = info.licenseId;
		int index = 0;
		DongleSession.FeatureInfo[] featureArray = info.features;
		int length = (int)featureArray.Length;
		if (index < length)
		{
			do
			{
				DongleSession.FeatureInfo feature = featureArray[index];
				// Because feature and limit names differ in prefix, a record lands in at most one
				// dictionary. A name repeated within one license would make Add throw
				// ArgumentException.
				FeatureCatalog.FeatureId featureId = FeatureCatalog.FindFeatureId(feature.Name);
				if (featureId != FeatureCatalog.FeatureId.None)
				{
					LicenseSnapshot.FeatureState featureState = new LicenseSnapshot.FeatureState(feature);
					this.features.Add(featureId, featureState);
				}
				FeatureCatalog.LimitId limitId = FeatureCatalog.FindLimitId(feature.Name);
				if (limitId != FeatureCatalog.LimitId.None)
				{
					LicenseSnapshot.LimitState limitState = new LicenseSnapshot.LimitState(feature);
					this.limits.Add(limitId, limitState);
				}
				index++;
			}
			while (index < (int)featureArray.Length);
		}
	}

	public class FeatureState
	{
		/// <summary>
		/// Copies the record's available flag.
		/// </summary>
		public bool Enabled;

		internal FeatureState(DongleSession.FeatureInfo feature)
		{
			this.Enabled = feature.available;
		}
	}

	public class LimitState
	{
		/// <summary>
		/// Mirrors hasLimit. When it is false, Limit holds int.MaxValue as copied from the record.
		/// </summary>
		public bool Enabled;

		public int Limit;

		internal LimitState(DongleSession.FeatureInfo feature)
		{
			this.Limit = feature.limit;
			this.Enabled = feature.hasLimit;
		}
	}

	public enum LicenseMode
	{
		TimeLimited = 1,
		Permanent = 0
	}
}
