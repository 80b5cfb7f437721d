/*
 * Maps feature and limit enum values to license-file name strings and back, using two static
 * dictionaries that the static constructor fills once. Every FeatureId and LimitId except None is
 * registered. Forward lookups therefore succeed for those values and throw KeyNotFoundException
 * for None. Reverse lookups scan the stored names and fall back to None, which lets
 * LicenseSnapshot drop names the catalog does not know. Feature names begin with "f" and limit
 * names with "l", so no name resolves to both kinds.
 */
using System;
using System.Collections.Generic;

public class FeatureCatalog
{
	/// <summary>
	/// Keyed by enum value. The values are the exact names compared against native feature record
	/// names.
	/// </summary>
	private readonly static Dictionary<FeatureCatalog.FeatureId, string> featureNames;

	private readonly static Dictionary<FeatureCatalog.LimitId, string> limitNames;

	/// <summary>
	/// Registration order has no effect on lookups. Registering the same id twice would make
	/// Dictionary.Add throw and fail the type initializer.
	/// </summary>
	static FeatureCatalog()
	{
		FeatureCatalog.featureNames = new Dictionary<FeatureCatalog.FeatureId, string>();
		FeatureCatalog.limitNames = new Dictionary<FeatureCatalog.LimitId, string>();
		FeatureCatalog.Register(FeatureCatalog.FeatureId.EtsApplication, "fEtsApplication");
		FeatureCatalog.Register(FeatureCatalog.FeatureId.EtsExport, "fEtsExport");
		FeatureCatalog.Register(FeatureCatalog.FeatureId.EtsImport, "fEtsImport");
		FeatureCatalog.Register(FeatureCatalog.FeatureId.BusAccess, "fEtsBusAccess");
		FeatureCatalog.Register(FeatureCatalog.FeatureId.Commissioning, "fEtsCommissioning");
		FeatureCatalog.Register(FeatureCatalog.FeatureId.OnlineDiagnostic, "fEtsOnlineDiagnostic");
		FeatureCatalog.Register(FeatureCatalog.FeatureId.OnlineUpdate, "fEtsOnlineUpdate");
		FeatureCatalog.Register(FeatureCatalog.FeatureId.LicensingTool, "fEtsLicensingTool");
		FeatureCatalog.Register(FeatureCatalog.FeatureId.DiagnosticTool, "fEtsDiagnosticTool");
		FeatureCatalog.Register(FeatureCatalog.FeatureId.FindReplace, "fEtsFindReplace");
		FeatureCatalog.Register(FeatureCatalog.FeatureId.ProjectCompare, "fEtsProjectCompare");
		FeatureCatalog.Register(FeatureCatalog.FeatureId.CopyPaste, "fEtsCopyPaste");
		FeatureCatalog.Register(FeatureCatalog.FeatureId.ProjectRecovery, "fEtsProjectRecovery");
		FeatureCatalog.Register(FeatureCatalog.FeatureId.LongTimeRecording, "fEtsLongTimeRecording");
		FeatureCatalog.Register(FeatureCatalog.FeatureId.SplitMerge, "fEtsSplitMerge");
		FeatureCatalog.Register(FeatureCatalog.FeatureId.OnlineCatalog, "fEtsOnlineCatalog");
		FeatureCatalog.Register(FeatureCatalog.FeatureId.ProjectTracing, "fEtsProjectTracing");
		FeatureCatalog.Register(FeatureCatalog.FeatureId.LabelCreator, "fEtsLabelCreator");
		FeatureCatalog.Register(FeatureCatalog.FeatureId.CatalogueExtension, "fEtsCatalogueExtension");
		FeatureCatalog.Register(FeatureCatalog.LimitId.DevicesPerProject, "lEtsDevicesPerProject");
		FeatureCatalog.Register(FeatureCatalog.LimitId.ProjectCount, "lEtsProjectCount");
		FeatureCatalog.Register(FeatureCatalog.FeatureId.MtApplication, "fMtApplication");
		FeatureCatalog.Register(FeatureCatalog.FeatureId.MtExport, "fMtExport");
		FeatureCatalog.Register(FeatureCatalog.FeatureId.MtImport, "fMtImport");
		FeatureCatalog.Register(FeatureCatalog.FeatureId.MtOpen, "fMtOpen");
		FeatureCatalog.Register(FeatureCatalog.FeatureId.MtPreview, "fMtPreview");
		FeatureCatalog.Register(FeatureCatalog.FeatureId.MtEdit, "fMtEdit");
		FeatureCatalog.Register(FeatureCatalog.FeatureId.MtTranslate, "fMtTranslate");
		FeatureCatalog.Register(FeatureCatalog.FeatureId.MtSpellCheck, "fMtSpellCheck");
		FeatureCatalog.Register(FeatureCatalog.FeatureId.MtReferenceByList, "fMtReferenceByList");
		FeatureCatalog.Register(FeatureCatalog.FeatureId.MtCustomizeColumns, "fMtCustomizeColumns");
	}

	/// <summary>
	/// Only static members are used, so construction is blocked.
	/// </summary>
	private FeatureCatalog()
	{
	}

	/// <summary>
	/// Throws KeyNotFoundException for None or any unregistered value.
	/// </summary>
	internal static string GetFeatureName(FeatureCatalog.FeatureId feature)
	{
		return FeatureCatalog.featureNames[feature];
	}

	internal static string GetLimitName(FeatureCatalog.LimitId limit)
	{
		return FeatureCatalog.limitNames[limit];
	}

	/// <summary>
	/// Linear search using case-sensitive ordinal equality, so a name that differs only in letter
	/// case returns None. If two ids shared a name, the one the dictionary enumerates first would
	/// be returned.
	/// </summary>
	internal static FeatureCatalog.FeatureId FindFeatureId(string name)
	{
		foreach (FeatureCatalog.FeatureId feature in FeatureCatalog.featureNames.Keys)
		{
			if (FeatureCatalog.featureNames[feature].Equals(name))
			{
				return feature;
			}
		}
		return FeatureCatalog.FeatureId.None;
	}

	/// <summary>
	/// Same search as FindFeatureId, run over the limit table; returns LimitId.None when nothing
	/// matches.
	/// </summary>
	internal static FeatureCatalog.LimitId FindLimitId(string name)
	{
		foreach (FeatureCatalog.LimitId limit in FeatureCatalog.limitNames.Keys)
		{
			if (FeatureCatalog.limitNames[limit].Equals(name))
			{
				return limit;
			}
		}
		return FeatureCatalog.LimitId.None;
	}

	/// <summary>
	/// Both overloads use Dictionary.Add, so each id can be registered only once.
	/// </summary>
	private static void Register(FeatureCatalog.FeatureId feature, string name)
	{
		FeatureCatalog.featureNames.Add(feature, name);
	}

	private static void Register(FeatureCatalog.LimitId limit, string name)
	{
		FeatureCatalog.limitNames.Add(limit, name);
	}

	/// <summary>
	/// Values 1 to 29 are contiguous. None (0) is what a failed reverse lookup returns, and it has
	/// no name.
	/// </summary>
	public enum FeatureId
	{
		EtsApplication = 1,
		MtSpellCheck = 27,
		MtEdit = 25,
		OnlineUpdate = 7,
		LicensingTool = 8,
		DiagnosticTool = 9,
		FindReplace = 10,
		None = 0,
		MtCustomizeColumns = 29,
		MtReferenceByList = 28,
		MtTranslate = 26,
		MtPreview = 24,
		MtOpen = 23,
		MtImport = 22,
		MtExport = 21,
		MtApplication = 20,
		CatalogueExtension = 19,
		LabelCreator = 18,
		ProjectTracing = 17,
		OnlineCatalog = 16,
		SplitMerge = 15,
		LongTimeRecording = 14,
		ProjectRecovery = 13,
		CopyPaste = 12,
		ProjectCompare = 11,
		OnlineDiagnostic = 6,
		Commissioning = 5,
		BusAccess = 4,
		EtsImport = 3,
		EtsExport = 2
	}

	/// <summary>
	/// None (0) signals a failed reverse lookup and has no name.
	/// </summary>
	public enum LimitId
	{
		ProjectCount = 2,
		DevicesPerProject = 1,
		None = 0
	}
}
