/*
 * Installs and removes a symbol add-on: icon files from an unpacked package are gathered into
 * per-design zip archives under the client path, and the add-on's previews, category file and
 * metadata are copied into place. Install builds a map from each archive path to the files it
 * should receive and can run an image converter on a thread-pool thread over the package's
 * design_0 folder, blocking on an event before collecting that folder. It then writes all archives
 * in one pass and merges the package's categories through SymbolCategoriesModel. Remove undoes
 * this by deleting the add-on folder, its web icons, previews, archive entries and category
 * entries. The scope and conversion fields are set only by ReadVersionSupplement, and the install
 * and removal helpers choose their folders and steps from them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using de.cyteza.config_lib.Addons.Symbol;
using Selsatia.Common.Core.Attribute;
using Selsatia.Common.Core.Extension;
using ICSharpCode.SharpZipLib.Zip;

namespace de.cyteza.config_lib.Addons
{
    public class SymbolsPackage : Addon
    {
        /// <summary>
        /// Name of the extra iOS icon folder inside a design_5 or design_6 source folder and, with
        /// .zip appended, of its archive in the client design folder.
        /// </summary>
        private const string IOSExIcons = "ex.icons";

        /// <summary>
        /// Matched against the full path of each zip in a design folder during removal, so any path
        /// containing icons somewhere before a .zip ending qualifies.
        /// </summary>
        private static readonly Regex IconsArchiveRegex = new Regex("^.*icons.*\\.zip$", RegexOptions.Compiled);
        /// <summary>
        /// Masks appended to an icon id; the order matters because Install routes index 0 (xaml) to
        /// designs 1 to 4 and index 1 (png) to designs 5 and 6.
        /// </summary>
        private static readonly string[] IconsExtensions = { "*.xaml", "*.png" };

        /// <summary>
        /// Set by ReadVersionSupplement, which falls back to Menu rather than leaving None.
        /// </summary>
        private SymbolScope scope;
        /// <summary>
        /// Set by ReadVersionSupplement; Automatic makes Install start the image converter.
        /// </summary>
        private ConversionMode conversion;

        public SymbolsPackage()
            : base()
        {
            AddonType = AddonType.Symbols;
        }

        /// <summary>
        /// Returns true only when every step completes; any exception shows a translated message
        /// box, is logged and yields false, and the steps already done stay in place. srcPath is
        /// the unpacked package, destData receives the id folder with metadata, and destSrc
        /// receives a copy of srcFile.
        /// </summary>
        public override bool Install(string srcFile, string srcPath, string destData, string destSrc)
        {
            var success = false;
            var id = InternalID;
            // Identifier of the white-design variants, whose file names carry WhiteDesignPrefix in
            // front of the id.
            var idWeb = CConfig.WhiteDesignPrefix + InternalID;
            var directory = string.Empty;
            var archiveName = string.Empty;
            var webArchiveName = string.Empty;
            //iOS only
            var archiveName2X = string.Empty;
            var webArchiveName2X = string.Empty;
            var archiveName3X = string.Empty;
            var webArchiveName3X = string.Empty;
            var exArchiveName = string.Empty;
            try
            {
                directory = Path.Combine(destData, id);
                // Created first because CopyMetadata later writes version.xml and config_lang.xml
                // into this folder without creating it.
                Directory.CreateDirectory(directory);

                var clientDirs = new List<string>();
                // Full paths of the client's installed design folders, used below to route the
                // shared icons.
                foreach (var dir in Directory.GetDirectories(CConfig.ClientPath, "design_*"))
                {
                    clientDirs.Add(dir);
                }

                var files = default(string[]);
                // Maps each archive path to the source files it should receive; each archive is
                // written only once, in UpdateIconArchives.
                var archives = new Dictionary<string, List<string>>(7);
                string designZeroSourceDirectory = null;
                var responsiveSrc = Path.Combine(srcPath, "responsive");
                var responsiveWebArchiveDest = Path.Combine(CConfig.ClientPath, "webicons");
                var responsiveWebArchiveFiles = new List<string>();
                ManualResetEvent eventConversionFinised = null;


                var designZeroDirs = Directory.GetDirectories(srcPath, "design_0");

                if (designZeroDirs.Length > 0)
                {
                    designZeroSourceDirectory = designZeroDirs[0];

                    // loading and applying conversion configuration
                    if (File.Exists(ImageConverter.Application) && conversion == ConversionMode.Automatic)
                    {
                        // Passed to the converter; Install blocks on it before reading design_0,
                        // so design_0 files are collected only after the event is set, while the
                        // other folders are processed meanwhile.
                        eventConversionFinised = new ManualResetEvent(false);

                        if (designZeroDirs != null && designZeroDirs.Length > 0)
                        {
                            ThreadPool.QueueUserWorkItem(new ImageConverter("converter.config.xml", designZeroSourceDirectory, eventConversionFinised).ConvertImages);
                        }
                    }
                }

                // Shared icons come from common, or from xaml when common is absent; if neither
                // exists, this step is skipped.
                directory = Path.Combine(srcPath, "common");
                if (!Directory.Exists(directory))
                {
                    directory = Path.Combine(srcPath, "xaml");
                }

                if (Directory.Exists(directory))
                {
                    foreach (var ext in IconsExtensions)
                    {
                        // The search pattern is the id followed by the mask, so for id abc the
                        // patterns are abc*.xaml and abc*.png.
                        files = Directory.GetFiles(directory, id + (ext));
                        foreach (var file in files)
                        {
                            foreach (var clientDir in clientDirs)
                            {
                                // The patterns may match anywhere in the client folder's full
                                // path, so a folder such as design_3 receives xaml files and
                                // design_5 receives png files; a folder matching neither receives
                                // nothing.
                                if ((ext.Equals(IconsExtensions[0]) && Regex.IsMatch(clientDir, @"\w+_[1234]", RegexOptions.Compiled)) ||
                                    (ext.Equals(IconsExtensions[1]) && Regex.IsMatch(clientDir, @"\w+_[56]", RegexOptions.Compiled)))
                                {
                                    archiveName = Path.Combine(Path.Combine(CConfig.ClientPath, clientDir), "icons.zip");
                                    if (!archives.ContainsKey(archiveName))
                                    {
                                        archives.Add(archiveName, new List<string>());
                                    }
                                    archives[archiveName].Add(file);
                                }
                            }
                        }
                    }
                }

                // Each source design folder whose name does not end in 0 feeds icons.zip and
                // w.icons.zip of the client design folder with the same name; w.icons.zip is
                // filled from its w.icons subfolder using the white-design id.
                var clientDirArray = Directory.GetDirectories(srcPath, "design_*");
                foreach (var clientDir in clientDirArray)
                {
                    if (!clientDir.EndsWith("0"))
                    {
                        var dirInfo = new DirectoryInfo(clientDir);
                        archiveName = Path.Combine(Path.Combine(CConfig.ClientPath, dirInfo.Name), "icons.zip");
                        webArchiveName = Path.Combine(Path.Combine(CConfig.ClientPath, dirInfo.Name), "w.icons.zip");

                        // The returned list is only the last one searched and is not used for
                        // routing; the archive map carries the result.
                        files = AddFilesToArchive(id, archiveName, files, archives, clientDir);
                        files = AddFilesToArchive(idWeb, webArchiveName, files, archives, Path.Combine(clientDir, "w.icons"));

                        // Designs 5 and 6 also get separate archives for the @2x and @3x
                        // resolution folders and for ex.icons.
                        if (Regex.IsMatch(clientDir, @"design_[56]$", RegexOptions.Compiled))
                        {
                            // Runs before the archives are gathered, so the png files of a folder
                            // with no subfolders are first copied into ex.icons and then picked up
                            // for the ex.icons archive just below.
                            PrepareIOSResolutionSeparation(id, clientDir, dirInfo.Name);

                            archiveName2X = Path.Combine(Path.Combine(CConfig.ClientPath, dirInfo.Name), "icons@2x.zip");
                            webArchiveName2X = Path.Combine(Path.Combine(CConfig.ClientPath, dirInfo.Name), "w.icons@2x.zip");
                            archiveName3X = Path.Combine(Path.Combine(CConfig.ClientPath, dirInfo.Name), "icons@3x.zip");
                            webArchiveName3X = Path.Combine(Path.Combine(CConfig.ClientPath, dirInfo.Name), "w.icons@3x.zip");
                            exArchiveName = Path.Combine(Path.Combine(CConfig.ClientPath, dirInfo.Name), IOSExIcons + ".zip");

                            files = AddFilesToArchive(id, archiveName2X, files, archives, Path.Combine(clientDir, "icons@2x"));
                            files = AddFilesToArchive(idWeb, webArchiveName2X, files, archives, Path.Combine(clientDir, "w.icons@2x"));

                            files = AddFilesToArchive(id, archiveName3X, files, archives, Path.Combine(clientDir, "icons@3x"));
                            files = AddFilesToArchive(idWeb, webArchiveName3X, files, archives, Path.Combine(clientDir, "w.icons@3x"));

                            files = AddFilesToArchive(id, exArchiveName, files, archives, Path.Combine(clientDir, IOSExIcons));
                        }
                    }
                }

                // add responsive web icons
                if (Directory.Exists(responsiveSrc) && Directory.Exists(responsiveWebArchiveDest))
                {
                    // Every file in responsive is copied into the client webicons folder,
                    // overwriting, and its name is recorded so that design_0 files of the same
                    // name do not replace it later. This is skipped unless both folders exist.
                    foreach (var icon in Directory.EnumerateFiles(responsiveSrc))
                    {
                        responsiveWebArchiveFiles.Add(Path.GetFileName(icon));
                        var copyDest = Path.Combine(responsiveWebArchiveDest, Path.GetFileName(icon));
                        File.Copy(icon, copyDest, true);
                    }
                }

                // for running conversion
                if (eventConversionFinised != null)
                {
                    // Waits until the event is set, then Close releases the event's handle.
                    eventConversionFinised.WaitOne();
                    eventConversionFinised.Close();
                }

                // design_0 icons are grouped by subfolder into their own archives in the client
                // design_0 folder: a subfolder named large gives icons.large.zip, and a subfolder
                // whose name starts with WhiteDesignPrefix gives w.icons. plus the name without
                // its first two characters, then .zip.
                if (designZeroSourceDirectory != null)
                {
                    var designZeroDestDirectory = Path.Combine(CConfig.ClientPath, "design_0");
                    // Selects files named after the id, optionally preceded by w., ignoring case.
                    var webIconRegex = new Regex(string.Format(@"^(w\.)?{0}.*", id), RegexOptions.IgnoreCase);
                    // Creates the client design_0 folder if needed; with a null name, no archive
                    // is created.
                    CheckDesignZero(designZeroDestDirectory, null);

                    var designZeroIconSubDirectories = Directory.GetDirectories(designZeroSourceDirectory);
                    foreach (var iconSubDirectory in designZeroIconSubDirectories)
                    {
                        var dirInfo = new DirectoryInfo(iconSubDirectory);
                        if (dirInfo.Name.StartsWith(CConfig.WhiteDesignPrefix))
                        {
                            archiveName = "w.icons." + dirInfo.Name.Substring(2) + ".zip";
                        }
                        else
                        {
                            archiveName = "icons." + dirInfo.Name + ".zip";
                        }
                        // An empty archive must exist beforehand, because UpdateIconArchives opens
                        // archives with the ZipFile constructor and does not create them.
                        CheckDesignZero(designZeroDestDirectory, archiveName);
                        archiveName = Path.Combine(designZeroDestDirectory, archiveName);

                        if (!archives.ContainsKey(archiveName))
                        {
                            archives.Add(archiveName, new List<string>());
                        }

                        files = Directory.EnumerateFiles(iconSubDirectory).Where(f => webIconRegex.IsMatch(Path.GetFileName(f))).ToArray();

                        foreach (var file in files)
                        {
                            archives[archiveName].Add(file);

                            // create copy for the webicons folder
                            var fileName = Path.GetFileName(file);
                            // A name carrying the white prefix is compared without its first two
                            // characters, so a responsive icon with the plain name suppresses the
                            // copy of its white variant too.
                            if (!responsiveWebArchiveFiles.Contains(fileName.StartsWith(CConfig.WhiteDesignPrefix) ? fileName.Substring(2) : fileName))
                            {
                                var copyDest = Path.Combine(responsiveWebArchiveDest, fileName);
                                File.Copy(file, copyDest, true);
                            }
                        }
                    }
                }

                // All collected archives are written before the category update, which receives
                // each collected file once per distinct file name, keeping the first path seen.
                UpdateIconArchives(archives);
                UpdateSymbolCategories(srcPath, archives.Values.SelectMany(l => l).GroupBy(f => Path.GetFileName(f)).Select(g => g.First()).ToArray());
                CopyPreviews(srcPath);
                // Both metadata files must exist in the package; a missing one throws, and the
                // install reports failure.
                CopyMetadata(srcPath, destData, id, "version.xml");
                CopyMetadata(srcPath, destData, id, "config_lang.xml");
                // Runs last, so the package file is copied only after every other step has
                // succeeded.
                ArchivePackage(srcFile, destSrc, id);
                success = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format(CTranslate.Lng.Translate("#msg.system.copy.error"), ex.Message), CTranslate.Lng.Translate("#msg.error"));
                CLog.Error.Log(ex);
            }
            return success;
        }

        /// <summary>
        /// Only for a design folder with no subfolders: its png files are copied into a new
        /// ex.icons subfolder. A folder that already has a subfolder is left unchanged.
        /// </summary>
        private static void PrepareIOSResolutionSeparation(string id, string baseDir, string dir)
        {
            // if there are no resolution units present all icons must be copied to the default x1 directory.
            if (!Directory.EnumerateDirectories(baseDir).Any())
            {
                CopySymbols(Directory.GetFiles(baseDir, "*.png"), baseDir, IOSExIcons);
            }
        }

        /// <summary>
        /// Does nothing for an empty list; File.Copy without overwrite throws if a target file
        /// already exists.
        /// </summary>
        private static void CopySymbols(string[] files, string dir, string target)
        {
            if (files.IsNotEmpty())
            {
                var dinfo = Directory.CreateDirectory(Path.Combine(dir, target));
                foreach (var f in files)
                {
                    File.Copy(f, Path.Combine(dinfo.FullName, Path.GetFileName(f)));
                }
            }
        }

        /// <summary>
        /// Adds the files in dir that are named key plus each icon mask to the archive dest and
        /// returns the last list searched. A missing dir returns the input list unchanged and
        /// registers no archive; an existing dir registers dest even when no file matches.
        /// </summary>
        private static string[] AddFilesToArchive(string key, string dest, string[] files, Dictionary<string, List<string>> archives, string dir)
        {
            if (!Directory.Exists(dir))
            {
                return files;
            }

            if (!archives.ContainsKey(dest))
            {
                archives.Add(dest, new List<string>());
            }

            if (!dir.Equals(".") && !dir.Equals(".."))
            {
                foreach (var ext in IconsExtensions)
                {
                    files = Directory.GetFiles(dir, key + (ext));
                    foreach (var file in files)
                    {
                        archives[dest].Add(file);
                    }
                }
            }
            return files;
        }

        /// <summary>
        /// Copies the package file to destSrc as the add-on id plus the original extension, so
        /// pkg.zip becomes abc.zip for id abc. A copy onto itself is skipped, and failures are only
        /// logged, so they do not fail the install.
        /// </summary>
        private static void ArchivePackage(string srcFile, string destSrc, string key)
        {
            try
            {
                var copyDest = Path.Combine(destSrc, key + Path.GetExtension(srcFile));
                if (!srcFile.Equals(copyDest))
                {
                    File.Copy(srcFile, copyDest, true);
                }
            }
            catch (Exception ex)
            {
                CLog.Error.Log(ex);
            }
        }

        /// <summary>
        /// Reads conversion from header/conversion; a missing node keeps the current value, and
        /// text that does not parse gives None. Scope comes from header/scope or, when that is
        /// absent, from header/imageType, whose values starting with MyTouch in any case are
        /// shortened to MyTouch in the document itself. Scope parsing ignores case, and a scope
        /// that ends up None becomes Menu.
        /// </summary>
        internal override void ReadVersionSupplement(string prefix, XmlDocument doc)
        {
            var node = doc.SelectSingleNode(prefix + "/header/conversion");
            if (node != null)
            {
                Enum.TryParse(node.InnerText, out conversion);
            }

            node = doc.SelectSingleNode(prefix + "/header/scope");
            if (node == null)
            {
                node = doc.SelectSingleNode(prefix + "/header/imageType");
                if (node != null && node.InnerText.StartsWith("MyTouch", true, null))
                {
                    node.InnerText = "MyTouch";
                }
            }

            if (node != null)
            {
                Enum.TryParse(node.InnerText, true, out scope);
            }

            if (scope == SymbolScope.None)
            {
                scope = SymbolScope.Menu;
            }
        }

        /// <summary>
        /// Ensures the folder exists and, when a name is given and no such file exists, creates an
        /// empty zip of that name through an empty update.
        /// </summary>
        private static void CheckDesignZero(string dir, string archiveName)
        {
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }

            if (!string.IsNullOrEmpty(archiveName))
            {
                var archive = Path.Combine(dir, archiveName);

                if (!File.Exists(archive))
                {
                    using (var zip = ZipFile.Create(archive))
                    {
                        zip.BeginUpdate();
                        zip.CommitUpdate();
                    }
                }
            }
        }

        /// <summary>
        /// Opens each archive once and adds its listed files under their bare file names, which
        /// flattens any folders. When InternalID matches PackageIDRegex, every file is added;
        /// otherwise a file is added only when the archive has no entry of that name or the entry
        /// is older than the file's last write time. The single CommitUpdate applies all changes.
        /// </summary>
        private void UpdateIconArchives(Dictionary<string, List<string>> archives)
        {
            foreach (var archive in archives.Keys)
            {
                using (var zip = new ZipFile(archive))
                {
                    zip.BeginUpdate();

                    if (PackageIDRegex.IsMatch(InternalID))
                    {
                        foreach (var icon in archives[archive])
                        {
                            zip.Add(icon, Path.GetFileName(icon));
                        }
                    }
                    else
                    {
                        foreach (var icon in archives[archive])
                        {
                            var file = new FileInfo(icon);
                            var entr = zip.GetEntry(file.Name);
                            if (entr == null || entr.DateTime < file.LastWriteTime)
                            {
                                zip.Add(icon, file.Name);
                            }
                        }
                    }
                    zip.CommitUpdate();
                }
            }
        }

        /// <summary>
        /// Runs only when scope.Get&lt;Flag&gt;().AsBoolean is true. The current model reads the
        /// category file from the scope's preview folder; because its base path plus the lowercased
        /// scope name is that same folder, WriteCategories writes it back there. A package with its
        /// own category file is read with validation and merged over the current entries; otherwise
        /// every collected icon becomes a symbol with default categories, so abc_on.png becomes
        /// abc_on.
        /// </summary>
        private void UpdateSymbolCategories(string srcPath, string[] files)
        {
            if (scope.Get<Flag>().AsBoolean)
            {
                // init current symbols
                var path = GetPreviewPath(scope);
                var scopePath = GetScopePreviewPath(scope);
                var current = new SymbolCategoriesModel(path);
                current.ReadCategories(scopePath, SymbolScope.None);

                // init new symbols
                var upcoming = new SymbolCategoriesModel(srcPath);
                if (upcoming.ReadCategories(srcPath, scope, true))
                {
                    current.Join(upcoming);
                }
                else
                {
                    current.Join(scope, files);
                }

                current.WriteCategories(scope);
            }
        }

        /// <summary>
        /// Copies the add-on's preview png files, those whose names start with InternalID, into the
        /// scope preview folder; nothing happens when no preview folder exists.
        /// </summary>
        private void CopyPreviews(string srcPath)
        {
            var previewSrcPath = GetPreviewFolder(Path.Combine(srcPath, "preview"));

            if (Directory.Exists(previewSrcPath))
            {
                var previewFiles = Directory.GetFiles(previewSrcPath, InternalID + "*.png");
                var targetPath = GetScopePreviewPath(scope);
                CopyPreviewImages(previewFiles, targetPath);
            }
        }

        /// <summary>
        /// Creates the target folder if needed and overwrites files of the same name.
        /// </summary>
        private static void CopyPreviewImages(string[] files, string previewPath)
        {
            if (!Directory.Exists(previewPath))
            {
                Directory.CreateDirectory(previewPath);
            }

            foreach (var file in files)
            {
                var dest = Path.Combine(previewPath, Path.GetFileName(file));
                File.Copy(file, dest, true);
            }
        }

        /// <summary>
        /// Copies sourcePath\fileName to destinationPath\key\fileName, overwriting; the target
        /// folder must already exist.
        /// </summary>
        private static void CopyMetadata(string sourcePath, string destinationPath, string key, string fileName)
        {
            var srcFile = Path.Combine(sourcePath, fileName);
            var destData = Path.Combine(Path.Combine(destinationPath, key), fileName);
            File.Copy(srcFile, destData, true);
        }

        public override void Remove()
        {
            // deleting the directory deletes the symbol versioning file
            // as well. No backup or warnings are given.
            Directory.Delete(FilePath, true);

            // The steps below run in order without a catch, so an exception stops the remaining
            // ones. Web icons named after the id or the white-design id are deleted, and the
            // webicons folder must exist.
            var webIconsPath = new DirectoryInfo(Path.Combine(CConfig.ClientPath, "webicons"));
            var webIconFiles = from f in webIconsPath.GetFiles()
                    where f.Name.StartsWith(InternalID) || f.Name.StartsWith(CConfig.WhiteDesignPrefix + InternalID)
                    select f;
            foreach (var file in webIconFiles)
            {
                file.Delete();
            }

            RemovePreviews();
            RemoveArchiveEntries();
            RemoveSymbolCategories();
        }

        /// <summary>
        /// Deletes the add-on's preview images from the same scope folder that CopyPreviews fills.
        /// </summary>
        private void RemovePreviews()
        {
            var previewPath = GetScopePreviewPath(scope);
            if (Directory.Exists(previewPath))
            {
                var files = Directory.GetFiles(previewPath, InternalID + "*.png");
                foreach (var file in files)
                {
                    File.Delete(file);
                }
            }
        }

        /// <summary>
        /// Scans the archives in each design folder under BasePath; archives whose file name starts
        /// with WhiteDesignPrefix are cleared of the white-design id, and the others of the plain
        /// id.
        /// </summary>
        private void RemoveArchiveEntries()
        {
            var files =
                from d in Directory.GetDirectories(BasePath, "design_*")
                from f in Directory.GetFiles(d, "*.zip").Where(path => IconsArchiveRegex.IsMatch(path))
                select f;
            foreach (var archive in files)
            {
                RemoveArchiveEntries(new FileInfo(archive).Name.StartsWith(CConfig.WhiteDesignPrefix) ? CConfig.WhiteDesignPrefix + InternalID : InternalID, archive);
            }
        }

        /// <summary>
        /// Deletes every file entry whose name starts with key, so id abc also removes abc_on.png;
        /// deletions take effect at CommitUpdate, and an archive with no entries is left untouched.
        /// </summary>
        private static void RemoveArchiveEntries(string key, string archive)
        {
            using (var zip = new ZipFile(archive))
            {
                if (zip.Count > 0)
                {
                    zip.BeginUpdate();
                    foreach (ZipEntry entry in zip)
                    {
                        if (entry.IsFile && entry.Name.StartsWith(key))
                        {
                            zip.Delete(entry);
                        }
                    }
                    zip.CommitUpdate();
                }
            }
        }

        /// <summary>
        /// Removes from the scope's category file every symbol whose id starts with InternalID and
        /// writes the file back; it uses the same flag test as UpdateSymbolCategories.
        /// </summary>
        private void RemoveSymbolCategories()
        {
            if (scope.Get<Flag>().AsBoolean)
            {
                // init current symbols
                var path = GetPreviewPath(scope);
                var scopePath = GetScopePreviewPath(scope);
                var current = new SymbolCategoriesModel(path);
                current.ReadCategories(scopePath, SymbolScope.None);

                current.Disjoin(scope, InternalID);
                current.WriteCategories(scope);
            }
        }

        private static string GetScopeName(SymbolScope scope)
        {
            return scope.ToString().ToLower();
        }

        /// <summary>
        /// Tries the folder as given, then with _en appended, then with _de; the last candidate is
        /// returned without checking, so callers test it. If src\preview and src\preview_en are
        /// both absent, the result is src\preview_de.
        /// </summary>
        private static string GetPreviewFolder(string directory)
        {
            if (!Directory.Exists(directory))
            {
                directory += "_en";
                if (!Directory.Exists(directory))
                {
                    directory = directory.Replace("_en", "_de");
                }
            }
            return directory;
        }

        /// <summary>
        /// Returns BasePath\client\preview\ with a trailing separator, plus template\ for the
        /// Template scope.
        /// </summary>
        private static string GetPreviewPath(SymbolScope scope)
        {
            var path = Path.Combine(CConfig.BasePath, @"client\preview\");
            if (scope == SymbolScope.Template)
            {
                path += @"template\";
            }

            return path;
        }

        /// <summary>
        /// Appends the lowercased scope name: Menu gives ...\client\preview\menu, and Template
        /// gives ...\client\preview\template\template.
        /// </summary>
        private static string GetScopePreviewPath(SymbolScope scope)
        {
            return Path.Combine(GetPreviewPath(scope), GetScopeName(scope));
        }

        /// <summary>
        /// Read from the version header; only Automatic starts the converter in Install.
        /// </summary>
        internal enum ConversionMode : byte
        {
            None = 0,
            Automatic = 1
        }
    }
}
