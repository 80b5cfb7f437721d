/*
 * Public entry point for licensing. It keeps a static list of search folders separated by
 * semicolons, plus a derived "current" folder that holds only the license files relevant to the
 * attached dongles. Each instance opens a DongleSession on that current folder. Changing search
 * paths, importing or removing files, or detecting a different set of dongle ids all rebuild the
 * current folder through SyncCurrentFolder and then call RefreshDongles. Feature and limit queries
 * resolve names through FeatureCatalog and delegate to the session, while dongle checks and
 * updates open short-lived sessions of their own.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using Ionic.Zip;

public partial class LicenseManager : IDisposable
{
	/// <summary>
	/// Backing delegate for LicenseChanged, shared by every instance.
	/// </summary>
	private static LicenseManager.LicenseChangedHandler licenseChanged;

	private DongleSession session;

	/// <summary>
	/// Folders separated by ';'. The last entry is where imports are written and where removals
	/// look.
	/// </summary>
	private static string searchPath;

	/// <summary>
	/// The folder each DongleSession opens. It falls back to the search path string when the
	/// dedicated folder cannot be created or filled.
	/// </summary>
	private static string currentLicenseFolder;

	/// <summary>
	/// Dongle ids seen at the last sync. RefreshIfDongleChanged compares against this to spot a
	/// change.
	/// </summary>
	private static string[] dongleIds;

	public static event LicenseManager.LicenseChangedHandler LicenseChanged
	{
		// Synchronized accessors lock on the type, so concurrent subscribe and unsubscribe calls
		// do not lose each other's delegates.
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			LicenseManager.licenseChanged = (LicenseManager.LicenseChangedHandler)Delegate.Combine(LicenseManager.licenseChanged, value);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			LicenseManager.licenseChanged = (LicenseManager.LicenseChangedHandler)Delegate.Remove(LicenseManager.licenseChanged, value);
		}
	}

	/// <summary>
	/// Sets up the search path, current folder and dongle cache before any member runs.
	/// </summary>
	static LicenseManager()
	{
		LicenseManager.UseDefaultSearchPaths();
	}

	/// <summary>
	/// Checks for a dongle change first, so the session below opens on a current folder that
	/// matches the attached dongles.
	/// </summary>
	public LicenseManager()
	{
		LicenseManager.RefreshIfDongleChanged();
		this.session = new DongleSession(LicenseManager.currentLicenseFolder);
	}

	protected static void RaiseLicenseChanged()
	{
		// Copying the delegate to a local keeps a concurrent unsubscribe from nulling it between
		// the check and the call.
		LicenseManager.LicenseChangedHandler handler = LicenseManager.licenseChanged;
		if (handler != null)
		{
			handler();
		}
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public bool IsFeatureAvailable(FeatureCatalog.FeatureId feature)
	{
		LicenseManager.VerifyCaller(Assembly.GetCallingAssembly());
		// None or an unregistered id throws KeyNotFoundException from the catalog before the
		// session is asked.
		return this.session.IsFeatureAvailable(FeatureCatalog.GetFeatureName(feature));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public bool IsFeatureLicensed(FeatureCatalog.FeatureId feature)
	{
		LicenseManager.VerifyCaller(Assembly.GetCallingAssembly());
		return this.session.IsFeatureLicensed(FeatureCatalog.GetFeatureName(feature));
	}

	public int GetCounterValue(FeatureCatalog.LimitId limit)
	{
		LicenseManager.VerifyCaller(Assembly.GetCallingAssembly());
		return this.session.GetCounterValue(FeatureCatalog.GetLimitName(limit));
	}

	/// <summary>
	/// Returns availability only. When the feature is available, the licensed check also runs, but
	/// its result is discarded.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public bool TryActivateFeature(string featureName)
	{
		LicenseManager.VerifyCaller(Assembly.GetCallingAssembly());
		bool available = this.session.IsFeatureAvailable(featureName);
		if (available)
		{
			this.session.IsFeatureLicensed(featureName);
		}
		return available;
	}

	/// <summary>
	/// Adds a ';' separator only when the list is non-empty: "A" plus "B" gives "A;B", while an
	/// empty list plus "B" gives "B".
	/// </summary>
	public static void AddSearchPath(string path)
	{
		LicenseManager.VerifyCaller(Assembly.GetCallingAssembly());
		if (!LicenseManager.searchPath.Equals(string.Empty))
		{
			LicenseManager.searchPath = string.Concat(LicenseManager.searchPath, ";");
		}
		LicenseManager.searchPath = string.Concat(LicenseManager.searchPath, path);
		LicenseManager.InitCurrentFolder();
		LicenseManager.RefreshDongles();
	}

	/// <summary>
	/// Clears every folder. SyncCurrentFolder then skips its work because the search path is empty.
	/// </summary>
	public static void ResetSearchPaths()
	{
		LicenseManager.VerifyCaller(Assembly.GetCallingAssembly());
		LicenseManager.searchPath = string.Empty;
		LicenseManager.InitCurrentFolder();
		LicenseManager.RefreshDongles();
	}

	/// <summary>
	/// Prefers this assembly's folder. When the assembly is loaded from the global assembly cache,
	/// it uses the entry assembly's folder instead, or nothing if there is no entry assembly.
	/// </summary>
	public static void UseDefaultSearchPaths()
	{
		LicenseManager.VerifyCaller(Assembly.GetCallingAssembly());
		if (!Assembly.GetExecutingAssembly().GlobalAssemblyCache)
		{
			LicenseManager.searchPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
		}
		else if (Assembly.GetEntryAssembly() != null)
		{
			LicenseManager.searchPath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
		}
		else
		{
			LicenseManager.searchPath = string.Empty;
		}
		// The separator is appended whenever a first folder was found, before checking whether the
		// shared folder below exists.
		if (LicenseManager.searchPath != string.Empty)
		{
			LicenseManager.searchPath = string.Concat(LicenseManager.searchPath, ";");
		}
		string str = "CYTEZA\\Licensing";
		string commonFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), str);
		if (Directory.Exists(commonFolder))
		{
			// The shared licensing folder is added only if it already exists; nothing is created
			// here.
			LicenseManager.searchPath = LicenseManager.searchPath + commonFolder;
		}
		LicenseManager.InitCurrentFolder();
		LicenseManager.RefreshDongles();
	}

	public static void ImportLicense(string fileName)
	{
		LicenseManager.ImportLicenseFile(fileName, LicenseManager.ImportMode.RenameExisting);
	}

	/// <summary>
	/// Files always land in the last search folder with a .lic extension. In RenameExisting mode,
	/// importing "abc.txt" when abc.lic and abc_1.lic exist yields abc_2.lic. SkipExisting returns
	/// Skipped without copying.
	/// </summary>
	public static LicenseManager.ImportResult ImportLicenseFile(string fileName, LicenseManager.ImportMode mode)
	{
		string[] paths = LicenseManager.searchPath.Split(new char[] { ';' });
		int length = (int)paths.Length;
		if (length == 0)
		{
			throw new LicenseException("No license search path defined");
		}
		string targetFolder = paths[length - 1];
		string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(fileName);
		string targetFile = Path.Combine(targetFolder, string.Concat(fileNameWithoutExtension, ".lic"));
		if (File.Exists(targetFile))
		{
			switch (mode)
			{
				case LicenseManager.ImportMode.RenameExisting:
				{
					int num = 1;
					if (File.Exists(targetFile))
					{
						do
						{
							string numberedName = string.Format("{0}_{1}", fileNameWithoutExtension, num);
							targetFile = Path.Combine(targetFolder, string.Concat(numberedName, ".lic"));
							num++;
						}
						while (File.Exists(targetFile));
					}
					break;
				}
				case LicenseManager.ImportMode.SkipExisting:
				{
					return LicenseManager.ImportResult.Skipped;
				}
				// Read-only is cleared first because File.Delete fails on read-only files.
				case LicenseManager.ImportMode.OverwriteExisting:
				{
					FileAttributes fileAttribute = File.GetAttributes(targetFile);
					if ((fileAttribute & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
					{
						File.SetAttributes(targetFile, fileAttribute & ~FileAttributes.ReadOnly);
					}
					File.Delete(targetFile);
					break;
				}
			}
		}
		// The target name is free by now, since an existing file was either renamed around or
		// deleted.
		File.Copy(fileName, targetFile);
		// Rebuilds the current folder and refreshes the dongles so the new file takes effect.
		LicenseManager.SyncCurrentFolder();
		LicenseManager.RefreshDongles();
		return LicenseManager.ImportResult.Imported;
	}

	/// <summary>
	/// Deletes every .lic file in the last search folder whose text contains a FEATURE entry made
	/// of PKG_, packageName and the vendor token. Throws LicenseException if no file matched.
	/// </summary>
	public static void RemoveLicenseFiles(string packageName)
	{
		string[] paths = LicenseManager.searchPath.Split(new char[] { ';' });
		int length = (int)paths.Length;
		if (length == 0)
		{
			throw new LicenseException("No license search path defined");
		}
		string[] files = Directory.GetFiles(paths[length - 1], "*.lic");
		// packageName is inserted into the regex pattern exactly as given.
		Regex regex = new Regex(string.Concat("\\s*FEATURE\\s+PKG_", packageName, "\\s+CYTEZA\\s+"));
		bool removed = false;
		for (int k = 0; k < (int)files.Length; k++)
		{
			StreamReader reader = new StreamReader(files[k]);
			string content = reader.ReadToEnd();
			reader.Close();
			if (regex.IsMatch(content))
			{
				FileAttributes fileAttribute = File.GetAttributes(files[k]);
				if ((fileAttribute & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
				{
					fileAttribute = fileAttribute & ~FileAttributes.ReadOnly;
					File.SetAttributes(files[k], fileAttribute);
				}
				File.Delete(files[k]);
				removed = true;
			}
		}
		// Thrown only after the whole folder has been scanned. With no match, nothing is deleted
		// and the current folder is not rebuilt.
		if (!removed)
		{
			throw new LicenseException("No matching license file found");
		}
		LicenseManager.SyncCurrentFolder();
		LicenseManager.RefreshDongles();
	}

	/// <summary>
	/// Rebuilds the current folder, then reloads this instance's session so it sees the new files.
	/// </summary>
	public void ReloadLicenses()
	{
		LicenseManager.VerifyCaller(Assembly.GetCallingAssembly());
		LicenseManager.SyncCurrentFolder();
		LicenseManager.RefreshDongles();
		this.session.Reload();
	}

	public int GetLastError(out string message)
	{
		return this.session.GetLastError(out message);
	}

	/// <summary>
	/// Returns InvalidDongleIdFormat for a malformed id, DongleNotFound when the native check
	/// fails, and Success otherwise.
	/// </summary>
	public LicenseManager.CytezaDongleFunctionsResults CheckDongle(string dongleId)
	{
		ulong id = LicenseManager.ParseDongleId(dongleId);
		LicenseManager.CytezaDongleFunctionsResults result;
		if (id == 0UL)
		{
			return LicenseManager.CytezaDongleFunctionsResults.InvalidDongleIdFormat;
		}
		using (DongleSession dongle = new DongleSession(LicenseManager.currentLicenseFolder))
		{
			// The 64-bit id is passed as two 32-bit halves, low word first.
			if (!dongle.CheckLicense((uint)id, (uint)(id >> 32)))
			{
				result = LicenseManager.CytezaDongleFunctionsResults.DongleNotFound;
			}
			else
			{
				result = LicenseManager.CytezaDongleFunctionsResults.Success;
			}
		}
		return result;
	}

	/// <summary>
	/// Same as the single-argument overload, except the native check also takes count.
	/// </summary>
	public LicenseManager.CytezaDongleFunctionsResults CheckDongle(string dongleId, uint count)
	{
		ulong id = LicenseManager.ParseDongleId(dongleId);
		LicenseManager.CytezaDongleFunctionsResults result;
		if (id == 0UL)
		{
			return LicenseManager.CytezaDongleFunctionsResults.InvalidDongleIdFormat;
		}
		using (DongleSession dongle = new DongleSession(LicenseManager.currentLicenseFolder))
		{
			if (!dongle.CheckLicenseCount((uint)id, (uint)(id >> 32), count))
			{
				result = LicenseManager.CytezaDongleFunctionsResults.DongleNotFound;
			}
			else
			{
				result = LicenseManager.CytezaDongleFunctionsResults.Success;
			}
		}
		return result;
	}

	/// <summary>
	/// Collects the license files for one dongle into a fresh temporary folder, zips them, and
	/// sends the archive bytes to the dongle through a short-lived session. Any exception during
	/// collection or upload becomes Unexpected, and the temporary folder is deleted on every path.
	/// </summary>
	public LicenseManager.CytezaDongleFunctionsResults UpdateDongleLicense(string dongleId)
	{
		LicenseManager.CytezaDongleFunctionsResults result;
		ulong id = LicenseManager.ParseDongleId(dongleId);
		if (id == 0UL)
		{
			return LicenseManager.CytezaDongleFunctionsResults.InvalidDongleIdFormat;
		}
		string workFolder = Path.Combine(Path.GetTempPath(), "CYTEZA");
		if (!Directory.Exists(workFolder))
		{
			Directory.CreateDirectory(workFolder);
		}
		Guid guid = Guid.NewGuid();
		// A new GUID subfolder keeps concurrent updates from mixing their files.
		workFolder = Path.Combine(workFolder, guid.ToString());
		Directory.CreateDirectory(workFolder);
		try
		{
			try
			{
				string[] paths = LicenseManager.searchPath.Split(new char[] { ';' });
				if (paths.Length == 0)
				{
					result = LicenseManager.CytezaDongleFunctionsResults.Unexpected;
				}
				else
				{
					// dongleId is used as a regex pattern and may match anywhere in a file's text.
					Regex regex = new Regex(dongleId);
					bool found = false;
					for (int k = 0; k < (int)paths.Length; k++)
					{
						string[] files = Directory.GetFiles(paths[k], "*.lic");
						for (int i = 0; i < (int)files.Length; i++)
						{
							string file = files[i];
							// Files with ".pkg" in their path are copied without a content check
							// and do not count as a match; only a matching non-package file sets
							// found.
							if (!file.Contains(".pkg"))
							{
								StreamReader reader = new StreamReader(file);
								string content = reader.ReadToEnd();
								reader.Close();
								if (!regex.IsMatch(content))
								{
									continue;
								}
								found = true;
							}
							string targetFile = Path.Combine(workFolder, Path.GetFileName(file));
							// The first file seen with a given name wins, so earlier search
							// folders take precedence.
							if (!File.Exists(targetFile))
							{
								File.Copy(file, targetFile);
							}
						}
					}
					if (!found)
					{
						result = LicenseManager.CytezaDongleFunctionsResults.NoLicenseForDongleFound;
					}
					else
					{
						// The archive is written to a temporary file, read back as bytes, and the
						// file is deleted before the upload.
						string tempPath = Path.GetTempFileName();
						ZipFile zipFile = new ZipFile();
						zipFile.AddDirectory(workFolder);
						zipFile.Save(tempPath);
						byte[] data = File.ReadAllBytes(tempPath);
						File.Delete(tempPath);
						using (DongleSession dongle = new DongleSession(LicenseManager.currentLicenseFolder))
						{
							result = LicenseManager.ToDongleResult(dongle.UpdateDongle((uint)id, (uint)(id >> 32), data));
						}
					}
				}
			}
			catch (Exception)
			{
				result = LicenseManager.CytezaDongleFunctionsResults.Unexpected;
			}
		}
		finally
		{
			if (Directory.Exists(workFolder))
			{
				Directory.Delete(workFolder, true);
			}
		}
		return result;
	}

	public static void ForceRefresh()
	{
		LicenseManager.RefreshIfDongleChanged();
	}

	/// <summary>
	/// Points the current folder at a fixed subfolder of the common application data folder,
	/// creating it if needed, and then fills it. If creating or filling fails, the search path
	/// string itself becomes the current folder, which makes SyncCurrentFolder skip its work from
	/// then on.
	/// </summary>
	private static void InitCurrentFolder()
	{
		string specialFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
		LicenseManager.currentLicenseFolder = Path.Combine(specialFolder, "CYTEZA\\Licensing\\Current");
		if (!Directory.Exists(LicenseManager.currentLicenseFolder))
		{
			try
			{
				Directory.CreateDirectory(LicenseManager.currentLicenseFolder);
				LicenseManager.SyncCurrentFolder();
			}
			catch (Exception)
			{
				LicenseManager.currentLicenseFolder = LicenseManager.searchPath;
			}
		}
		else
		{
			LicenseManager.SyncCurrentFolder();
		}
	}

	/// <summary>
	/// Empties the current folder, then copies in each .lic file from every search folder that is
	/// either a package file or matches the dongle pattern. Does nothing when the current folder
	/// equals the search path (ignoring case) or the search path is empty. The dongle id cache is
	/// refreshed here.
	/// </summary>
	private static void SyncCurrentFolder()
	{
		if (string.Compare(LicenseManager.currentLicenseFolder, LicenseManager.searchPath, true) != 0 && !string.IsNullOrEmpty(LicenseManager.searchPath))
		{
			string[] paths = LicenseManager.searchPath.Split(new char[] { ';' });
			if ((int)paths.Length != 0)
			{
				string[] files = Directory.GetFiles(LicenseManager.currentLicenseFolder);
				for (int i = 0; i < (int)files.Length; i++)
				{
					string str = files[i];
					FileAttributes fileAttribute = File.GetAttributes(str);
					// Read-only files are unlocked so the delete does not fail.
					if ((fileAttribute & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
					{
						File.SetAttributes(str, fileAttribute & ~FileAttributes.ReadOnly);
					}
					File.Delete(str);
				}
				// The base alternative matches any HOSTID= that is not followed by either excluded
				// token. Each cached dongle id is appended as a further alternative, so ids a and
				// b give the base pattern followed by "|a|b".
				string pattern = "(?<AllOther>HOSTID=(?!FLEXID|KNXD))";
				LicenseManager.dongleIds = LicenseManager.GetDongleIds();
				string[] ids = LicenseManager.dongleIds;
				int num = 0;
				if (num < (int)ids.Length)
				{
					do
					{
						string dongleId = ids[num];
						pattern = string.Concat(pattern, "|", dongleId);
						num++;
					}
					while (num < (int)ids.Length);
				}
				Regex regex = new Regex(pattern);
				for (int j = 0; j < (int)paths.Length; j++)
				{
					string[] licenseFiles = Directory.GetFiles(paths[j], "*.lic");
					for (int k = 0; k < (int)licenseFiles.Length; k++)
					{
						string licenseFile = licenseFiles[k];
						if (!licenseFile.Contains(".pkg"))
						{
							StreamReader reader = new StreamReader(licenseFile);
							string end = reader.ReadToEnd();
							reader.Close();
							if (!regex.IsMatch(end))
							{
								continue;
							}
						}
						string targetFile = Path.Combine(LicenseManager.currentLicenseFolder, Path.GetFileName(licenseFile));
						// When two search folders hold files with the same name, the copy from the
						// earlier folder is kept.
						if (!File.Exists(targetFile))
						{
							File.Copy(licenseFile, targetFile);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns false with no side effects when the new id list has the same length as the cached
	/// one and every new id is in it. Otherwise, including when either list is null, it rebuilds
	/// the current folder, refreshes the dongles, raises LicenseChanged and returns true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	private static bool RefreshIfDongleChanged()
	{
		string[] currentIds = LicenseManager.GetDongleIds();
		if (currentIds != null && LicenseManager.dongleIds != null && (int)LicenseManager.dongleIds.Length == (int)currentIds.Length)
		{
			bool changed = false;
			for (int i = 0; i < (int)currentIds.Length; i++)
			{
				if (Array.IndexOf<string>(LicenseManager.dongleIds, currentIds[i]) < 0)
				{
					changed = true;
					break;
				}
			}
			if (!changed)
			{
				return false;
			}
		}
		LicenseManager.SyncCurrentFolder();
		LicenseManager.RefreshDongles();
		LicenseManager.LicenseChangedHandler handler = LicenseManager.licenseChanged;
		if (handler != null)
		{
			handler();
		}
		return true;
	}

	/// <summary>
	/// Accepts only 22-character ids that start with the 5-character prefix. Characters 5-12 are
	/// the high word and 14-21 the low word, both hex, and character 13 is not parsed. So prefix +
	/// "0000000A" + any character + "00000001" gives 0x0000000A00000001. Malformed input returns 0,
	/// so callers also report an id whose value is zero as an invalid format.
	/// </summary>
	private static ulong ParseDongleId(string dongleId)
	{
		ulong num;
		if ((dongleId == null || dongleId.Length != 22 ? true : !dongleId.StartsWith("KNXD=")))
		{
			return 0UL;
		}
		try
		{
			string lowPart = dongleId.Substring(14, 8);
			string highPart = dongleId.Substring(5, 8);
			uint low = Convert.ToUInt32(lowPart, 16);
			num = ((ulong)Convert.ToUInt32(highPart, 16) << 32) | low;
		}
		catch (Exception)
		{
			num = 0UL;
		}
		return num;
	}

	/// <summary>
	/// Read and write memory errors both map to DongleMemoryError, and any status not listed
	/// becomes Unexpected.
	/// </summary>
	private static LicenseManager.CytezaDongleFunctionsResults ToDongleResult(NativeLicenseHandle.NativeStatusCode status)
	{
		LicenseManager.CytezaDongleFunctionsResults result;
		switch (status)
		{
			case NativeLicenseHandle.NativeStatusCode.Success:
			{
				result = LicenseManager.CytezaDongleFunctionsResults.Success;
				break;
			}
			case NativeLicenseHandle.NativeStatusCode.DongleNotFound:
			{
				result = LicenseManager.CytezaDongleFunctionsResults.DongleNotFound;
				break;
			}
			case NativeLicenseHandle.NativeStatusCode.OutOfMemory:
			{
				result = LicenseManager.CytezaDongleFunctionsResults.DongleOutOfMemory;
				break;
			}
			case NativeLicenseHandle.NativeStatusCode.MemoryReadError:
			{
				result = LicenseManager.CytezaDongleFunctionsResults.DongleMemoryError;
				break;
			}
			case NativeLicenseHandle.NativeStatusCode.MemoryWriteError:
			{
				result = LicenseManager.CytezaDongleFunctionsResults.DongleMemoryError;
				break;
			}
			default:
			{
				result = LicenseManager.CytezaDongleFunctionsResults.Unexpected;
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Does nothing until the dongle id cache has been filled.
	/// </summary>
	private static void RefreshDongles()
	{
		if (LicenseManager.dongleIds != null)
		{
			string[] ids = LicenseManager.dongleIds;
			for (int i = 0; i < (int)ids.Length; i++)
			{
				LicenseManager.RefreshDongle(ids[i]);
			}
		}
	}

	/// <summary>
	/// Disposes the session only when called from Dispose.
	/// </summary>
	protected virtual void Dispose3([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			IDisposable disposable = this.session;
			if (disposable != null)
			{
				disposable.Dispose();
			}
		}
	}

	public void Dispose()
	{
		this.Dispose3(true);
		GC.SuppressFinalize(this);
	}

	public enum CytezaDongleFunctionsResults
	{
		Unexpected = 6,
		DongleMemoryError = 5,
		NoLicenseForDongleFound = 4,
		DongleOutOfMemory = 3,
		DongleNotFound = 2,
		InvalidDongleIdFormat = 1,
		Success = 0
	}

	public enum ImportResult
	{
		Skipped = 2,
		Conflict = 1,
		Imported = 0
	}

	/// <summary>
	/// ImportLicense always uses RenameExisting.
	/// </summary>
	public enum ImportMode
	{
		RenameExisting = 2,
		SkipExisting = 1,
		OverwriteExisting = 0
	}

	public delegate void LicenseChangedHandler();
}
