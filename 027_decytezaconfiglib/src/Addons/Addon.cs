/*
 * Describes an installable add-on package by its type, a manufacturer and package number parsed
 * from its internal ID, and a version parsed from free-form version text. Ordering and equality
 * use those parsed values, so InternalID and VersionInfo must be set before instances are
 * compared, sorted or hashed. Lookups resolve help and preview files under FilePath, preferring
 * the current language and falling back to the default language. Install copies a prepared source
 * folder and package file into the destination folders, then points FilePath at the installed
 * copy.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;

using de.cyteza.config_lib.Widget;

namespace de.cyteza.config_lib.Addons
{
  public abstract class Addon : IComparable<Addon>, IEquatable<Addon>
  {
    public static readonly string[] WhiteList = { "5-100", "5_100" };
    /// <summary>
    /// Takes the first "digits-digits" run anywhere in the text: the first group is the
    /// manufacturer number, the second the package number.
    /// </summary>
    public static readonly Regex PackageIDRegex = new Regex(@"(\d+)-(\d+)", RegexOptions.Compiled);

    protected const byte DesignsCount = 7;

    /// <summary>
    /// Version text starting with this prefix marks a development build, which ranks above any
    /// release build.
    /// </summary>
    private const string DevelopmentPrefix = "DEV_";
    private const string LegacySuffix = "_old";
    private const string DefaultBuildNumberSuffix = ".0";
    /// <summary>
    /// Takes up to four dot-separated numbers, or a single number, from anywhere in the text, so
    /// prefixes such as DEV_ are skipped.
    /// </summary>
    private const string VersionPattern = @"(\d+\.){1,3}(\d+){1}|\d+";

    private static readonly Regex VersionRegex = new Regex(VersionPattern, RegexOptions.Compiled);

    private AddonType addonType;

    private Version version;

    private string icon;

    private string name;
    private string filePath;

    private int manufacturerID;
    private int packageID;

    private bool supportGIPC;
    private bool supportNCP;

    private string internalID = string.Empty;
    private string lngKey = string.Empty;
    private string versionInfo = string.Empty;

    private string manufacturer = string.Empty;
    private string contact = string.Empty;

    private WidgetPackage package;

    public Addon()
    {
    }

    public AddonType AddonType
    {
      get
      {
        return this.addonType;
      }
      protected set
      {
        this.addonType = value;
      }
    }

    public string InternalID
    {
      get
      {
        return this.internalID;
      }
      set
      {
        this.internalID = value;

        // For "12-34", manufacturerID becomes 12 and packageID 34. When nothing matches, both keep
        // their earlier values.
        Match match = PackageIDRegex.Match(string.IsNullOrEmpty(value) ? string.Empty : value);
        if (match != Match.Empty)
        {
          this.manufacturerID = int.Parse(match.Groups[1].Value);
          this.packageID = int.Parse(match.Groups[2].Value);
        }
      }
    }

    public string LngKey
    {
      get
      {
        return this.lngKey;
      }
      set
      {
        this.lngKey = value;
      }
    }

    public string Name
    {
      get
      {
        return this.name;
      }
      set
      {
        this.name = value;
      }
    }

    public Version Version
    {
      get
      {
        return this.version;
      }
    }

    public string VersionInfo
    {
      get
      {
        return this.versionInfo;
      }
      set
      {
        this.versionInfo = value;
        // Version stays null until this setter runs, and the comparison methods dereference it, so
        // version text must be assigned first.
        this.version = CreateVersion(value);
      }
    }

    public string BasePath { get; internal set; }

    public string FilePath
    {
      get
      {
        return this.filePath;
      }
      set
      {
        this.filePath = value;
      }
    }

    public string Manufacturer
    {
      get
      {
        return this.manufacturer;
      }
      set
      {
        this.manufacturer = value;
      }
    }

    public string Contact
    {
      get
      {
        return this.contact;
      }
      set
      {
        this.contact = value;
      }
    }

    public bool SupportGIPC
    {
      get
      {
        return this.supportGIPC;
      }
      set
      {
        this.supportGIPC = value;
      }
    }

    public bool SupportNCP
    {
      get
      {
        return this.supportNCP;
      }
      set
      {
        this.supportNCP = value;
      }
    }

    public string Icon
    {
      get
      {
        return this.icon;
      }
      set
      {
        this.icon = value;
      }
    }

    public WidgetPackage Package
    {
      get
      {
        return this.package;
      }
      set
      {
        this.package = value;
      }
    }

    public string GetHelpFile()
    {
      string lng = string.Empty;
      string def = string.Empty;
      string helpPath = Path.Combine(this.FilePath, "help");

      // Plugins use a "p" prefix and device templates a "t" prefix. PDF is tried before CHM, first
      // in the current language and then in the default language.
      if (this is PluginPackage)
      {
        lng = Path.Combine(helpPath, "p" + this.InternalID + "_" + CConfig.LanguageCode + ".pdf");
        if (!File.Exists(lng)) lng = Path.Combine(helpPath, "p" + this.InternalID + "_" + CConfig.LanguageCode + ".chm");
        def = Path.Combine(helpPath, "p" + this.InternalID + "_" + CConfig.DefaultCode + ".pdf");
        if (!File.Exists(def)) def = Path.Combine(helpPath, "p" + this.InternalID + "_" + CConfig.DefaultCode + ".chm");
      }
      else if (this is CDeviceTemplate)
      {
        lng = Path.Combine(helpPath, "t" + this.InternalID + "_" + CConfig.LanguageCode + ".pdf");
        if (!File.Exists(lng)) lng = Path.Combine(helpPath, "t" + this.InternalID + "_" + CConfig.LanguageCode + ".chm");
        def = Path.Combine(helpPath, "t" + this.InternalID + "_" + CConfig.DefaultCode + ".pdf");
        if (!File.Exists(def)) def = Path.Combine(helpPath, "t" + this.InternalID + "_" + CConfig.DefaultCode + ".chm");
      }

      // The default-language path is returned even when that file does not exist. Other add-on
      // kinds get an empty string.
      return File.Exists(lng) ? lng : def;
    }

    public string GetPreviewFile(out string previewIcon)
    {
      previewIcon = null;
      string lng = string.Empty;
      string def = string.Empty;

      string previewPath = Path.Combine(this.FilePath, "thumbs");

      // Like help lookup, the default-language preview path is returned unchecked when no
      // localized image exists.
      lng = Path.Combine(previewPath, "prev_" + CConfig.LanguageCode + ".png");
      def = Path.Combine(previewPath, "prev_" + CConfig.DefaultCode + ".png");

      // The icon is handed out only when it is not blank; otherwise the caller receives null.
      if (!string.IsNullOrWhiteSpace(this.icon))
        previewIcon = this.icon;

      return File.Exists(lng) ? lng : def;
    }

    public virtual bool Install(string srcFile, string srcPath, string destData, string destSrc)
    {
      bool ret = false;
      string id = this.InternalID;

      try
      {
        // The whole source tree lands in a folder named after the internal ID. Files that already
        // exist there are overwritten.
        CopyFolder(srcPath, Path.Combine(destData, id), true);
        // A failure to delete the source folder is only logged, so the installation still counts
        // as successful.
        try { Directory.Delete(srcPath, true); }
        catch (Exception e) { CLog.Error.Log(e); }

        string file = Path.Combine(destSrc, id + Path.GetExtension(srcFile));
        // Skips the copy when the package file already sits at its target name, because copying a
        // file onto itself would fail.
        if (!srcFile.Equals(file)) File.Copy(srcFile, file, true);

        // FilePath changes only after every copy has succeeded. On any failure the user sees a
        // translated message, FilePath keeps its old value and false is returned.
        this.FilePath = Path.Combine(destData, id);
        ret = true;
      }
      catch (Exception ex)
      {
        MessageBox.Show(string.Format(CTranslate.Lng.Translate("#msg.system.copy.error"), ex.Message), CTranslate.Lng.Translate("#msg.error"));
        CLog.Error.Log(ex);
      }
      return ret;
    }

    public virtual void Remove() { }

    internal virtual void ReadVersionSupplement(string prefix, XmlDocument doc) { }

    /// <summary>
    /// Subfolder targets are built by replacing the source root inside each subfolder path with the
    /// destination root, then recursing.
    /// </summary>
    private static void CopyFolder(string src, string dest, bool sub)
    {
      if (!Directory.Exists(dest)) Directory.CreateDirectory(dest);
      string[] files = Directory.GetFiles(src);
      foreach (var item in files)
      {
        string file = Path.Combine(dest, Path.GetFileName(item));
        File.Copy(item, file, true);
      }

      if (sub)
      {
        string[] folders = Directory.GetDirectories(src);
        foreach (var item in folders)
        {
          string folder = item.Replace(src, dest);
          CopyFolder(item, folder, true);
        }
      }
    }

    public int CompareVersionTo(Addon other)
    {
      // A development build on this side always yields 1, even when the other side is also a
      // development build. Otherwise the numeric versions decide.
      return this.VersionInfo.StartsWith(DevelopmentPrefix) ? 1 : this.version.CompareTo(other.Version);
    }

    public bool CompareVersion(Addon other)
    {
      return (this.version.CompareTo(other.Version) > 0) || this.VersionInfo.StartsWith(DevelopmentPrefix);
    }

    /// <summary>
    /// A development build beats a release build, for example DEV_1.0 against 2.0 gives 1. When
    /// both sides are development builds, or neither is, the numeric versions decide.
    /// </summary>
    public static int CompareVersions(Addon addon, Addon otherPlugin)
    {
      bool isThisDevelop = addon.VersionInfo.StartsWith(DevelopmentPrefix);
      bool isOtherDevelop = otherPlugin.VersionInfo.StartsWith(DevelopmentPrefix);
      if (isThisDevelop && !isOtherDevelop)
        return 1;
      else if (isOtherDevelop && !isThisDevelop)
        return -1;
      else
        return addon.version.CompareTo(otherPlugin.version);
    }

    /// <summary>
    /// Reference equality catches both-null first. A single null gives false before Equals is
    /// reached.
    /// </summary>
    public static bool operator ==(Addon @this, Addon other)
    {
      if (object.ReferenceEquals(@this, other)) return true;
      else if ((object)@this == null || (object)other == null) return false;

      return @this.Equals(other);
    }

    public static bool operator !=(Addon @this, Addon other)
    {
      return !(@this == other);
    }

    /// <summary>
    /// Returns false when either side is null or both are the same instance; otherwise CompareTo
    /// decides.
    /// </summary>
    public static bool operator >(Addon @this, Addon other)
    {
      if (object.ReferenceEquals(@this, other)) return false;
      else if ((object)@this == null || (object)other == null) return false;

      return @this.CompareTo(other) > 0;
    }

    public static bool operator <(Addon @this, Addon other)
    {
      if (object.ReferenceEquals(@this, other)) return false;
      else if ((object)@this == null || (object)other == null) return false;

      return @this.CompareTo(other) < 0;
    }

    public static bool operator <=(Addon @this, Addon other)
    {
      if (object.ReferenceEquals(@this, other)) return true;
      else if ((object)@this == null || (object)other == null) return false;

      return @this.CompareTo(other) <= 0;
    }

    public static bool operator >=(Addon @this, Addon other)
    {
      if (object.ReferenceEquals(@this, other)) return true;
      else if ((object)@this == null || (object)other == null) return false;

      return @this.CompareTo(other) >= 0;
    }

    /// <summary>
    /// Orders by add-on type, then manufacturer number, then package number, then version. For
    /// example, 12-34 sorts before 12-40. The other instance must not be null.
    /// </summary>
    public int CompareTo(Addon other)
    {
      if (this.addonType != other.addonType)
        return (byte)this.addonType - (byte)other.addonType;

      if (this.manufacturerID != other.manufacturerID)
        return this.manufacturerID.CompareTo(other.manufacturerID);

      if (this.packageID != other.packageID)
        return this.packageID.CompareTo(other.packageID);

      return CompareVersions(this, other);
    }

    /// <summary>
    /// Two add-ons are equal when their type, parsed numbers and version rank all match. Name and
    /// the rest of the ID text are ignored.
    /// </summary>
    public bool Equals(Addon other)
    {
      if (other == null)
        return false;

      return CompareTo(other) == 0;
    }

    public override bool Equals(System.Object obj)
    {
      Addon other = obj as Addon;
      if (other == null)
        return false;
      return Equals(other);
    }

    public override int GetHashCode()
    {
      // Version stays null until VersionInfo is assigned, so hashing works before it is
      // assigned.
      return (byte)this.addonType ^ this.manufacturerID.GetHashCode() ^ (this.packageID.GetHashCode() * 31) ^ (this.version == null ? 0 : this.version.GetHashCode());
    }

    public override string ToString()
    {
      return string.Format("{0} {1} \"{2}\" {3} [{4}]", this.addonType, this.internalID, this.name, this.version, this.versionInfo);
    }

    private static Version CreateVersion(string value)
    {
      // For "DEV_1.2" the match is "1.2". For null, empty or text without digits the match is "0".
      Match versionMatch = VersionRegex.Match(string.IsNullOrEmpty(value) ? "0" : value);
      string version = (versionMatch != Match.Empty) ? versionMatch.Groups[0].Value : "0";

      // fill to take Version.Parse
      for (int i = version.Count(x => x == '.'); i < 3; i++)
        version += DefaultBuildNumberSuffix;

      return new Version(version);
    }
  }
}
