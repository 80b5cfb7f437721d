/*
 * Copies the public web assets (widgets, web icons and files under the public folder) into the
 * output tree and packs the hsfsweb folder into an upload zip. CopyWebIcons fills the hsfsweb
 * icons folder and writes wIcons.json. CreateHsfsUploadZip then lists that folder's widgets, icons
 * and wIcons.json in the meta file, zips the folder and deletes it, so it has to run after the
 * icons are in place. ScanFolder walks the public folder by design selection. Each copied file is
 * registered in Systems.PublicFiles, which Systems later writes into index_fix.txt.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Selsatia.Common.IO;

namespace Velvalin.OutputFiles
{
    static class Public
    {
        /// <summary>
        /// Name of the JSON list of white-design icons. It is written into the hsfsweb folder and
        /// also named as a literal in the meta file that CreateHsfsUploadZip writes.
        /// </summary>
        private const string WIconFile = "wIcons.json";

        /// <summary>
        /// Replaces the widgets folder under the output path with a fresh copy of
        /// Program.WidgetPath. Any failure is logged as fatal and swallowed, so callers go on even
        /// if the copy did not happen.
        /// </summary>
        public static void CopyWidgets()
        {
            var src = Program.WidgetPath;
            Logger.LogInfo("CopyWidget src: " + src);
            var dest = Path.Combine(Program.OutputPath, Program.OptDirPart, "scripts", "widgets");
            Logger.LogInfo("CopyWidget dst: " + dest);
            try
            {
                // The old destination is deleted recursively first, so widgets removed from the
                // source do not linger in the output.
                if (Directory.Exists(dest))
                {
                    Directory.Delete(dest, true);
                }

                Directory.CreateDirectory(dest);
                // hsfsweb erst, wenn alle files dafür hinzugekommen sind, dann zip und atomatisch löschen
                if (Directory.Exists(src))
                {
                    // If the source folder is missing, the destination is left as an empty folder
                    // rather than an error.
                    FileUtils.Copy(src, dest);
                }
            }
            catch (Exception e)
            {
                Logger.LogError("Public.CopyWidgets:\n" + e.ToString(), Logger.ErrorType.Fatal, "public", Logger.ItemType.None, src);
            }
        }

        
        /// <summary>
        /// Copies every *.svg from Program.WebIconPath into hsfsweb/icons and writes wIcons.json
        /// with the names of the icons that carry the white-design prefix. A failure on one icon is
        /// logged and the loop moves on to the next.
        /// </summary>
        public static void CopyWebIcons()
        {
            Logger.LogInfo("CopyWebIcons: " + Program.WebIconPath);
            try
            {
                DirectoryInfo webIconsDir = new DirectoryInfo(Program.WebIconPath);
                var webIconPath = Path.Combine(Program.QuadPath, "scripts", "hsfsweb");
                var destPath = Path.Combine(webIconPath, "icons");
                // An existing icons folder is emptied by deleting and recreating it. If it does
                // not exist, FileIO.CheckDirectory on each target path is what has to provide it.
                if (Directory.Exists(destPath))
                {
                    Directory.Delete(destPath, true);
                    Directory.CreateDirectory(destPath);
                }
                
                // w.ICON.svg sammeln für wIcons.json
                JArray wIcons = new JArray();
                foreach (FileInfo origWebIcon in webIconsDir.GetFiles("*.svg"))
                {
                    try
                    {
                        var writeFile = Path.Combine(destPath, origWebIcon.Name);
                        FileIO.CheckDirectory(writeFile);
                        origWebIcon.CopyTo(writeFile, true);

                        // The name is added to the list only after CopyTo succeeded. An icon whose
                        // copy throws is therefore never listed in wIcons.json.
                        if (origWebIcon.Name.StartsWith(Program.WhiteDesignPrefix))
                        {
                            wIcons.Add(origWebIcon.Name);
                            Logger.LogInfo("CopyWebIcons add w. to list: " + origWebIcon.Name);
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.LogError("Public.CopyWebIcons.fi:\n" + e.ToString(), Logger.ErrorType.Fatal, "public", Logger.ItemType.None, origWebIcon.FullName);
                    }
                }
                // The resulting JSON has the shape {"wFiles":[...names...]}. With no prefixed
                // icons it still writes an empty array.
                var wIconsObj = new JObject();
                wIconsObj.Add("wFiles", wIcons);
                string jsonPath = Path.Combine(webIconPath, WIconFile);
                var serializer = new JsonSerializer();
                using (var sw = new StreamWriter(jsonPath))
                using (var jw = new JsonTextWriter(sw))
                {
                    serializer.Serialize(jw, wIconsObj);
                }
            }
            catch (Exception e)
            {
                Logger.LogError("Public.CopyWebIcons:\n" + e.ToString(), Logger.ErrorType.Fatal, "public", Logger.ItemType.None, Program.WebIconPath);
            }
        }

        /// <summary>
        /// Writes Program.HsfswebMetaFile with one line per file in the hsfsweb folder, as
        /// "relative/path"|"mime type". It then zips that folder into HSUpload/hsfsweb.zip and
        /// deletes the folder. The widgets and icons folders under QuadPath/scripts/hsfsweb must
        /// exist, because DirectoryInfo.GetDirectories/GetFiles throw on missing folders and
        /// nothing here catches them.
        /// </summary>
        public static void CreateHsfsUploadZip()
        {
            // The old meta file is removed, and the StreamWriter below recreates it from scratch.
            if (File.Exists(Program.HsfswebMetaFile))
            {
                File.Delete(Program.HsfswebMetaFile);
            }

            using (var sw = new StreamWriter(Program.HsfswebMetaFile))
            {
                var widgetPath = Path.Combine(Program.QuadPath, "scripts", "hsfsweb", "widgets");
               
                var widgetDir = new DirectoryInfo(widgetPath);
                foreach (DirectoryInfo subDir in widgetDir.GetDirectories())
                {
                    // For a widget folder "clock" this writes
                    // "widgets/clock/index.html"|"text/html". Only index.html is listed per
                    // widget, plus the i18n files below.
                    sw.WriteLine("\"widgets/" + subDir.Name + "/index.html\"|\"text/html\"");
                    DirectoryInfo i18n = new DirectoryInfo(Path.Combine(widgetPath, subDir.Name, "i18n"));
                    // A widget without an i18n subfolder gets an empty array here instead of an
                    // exception.
                    foreach (FileInfo i18nFile in i18n.Exists ? i18n.GetFiles() : new FileInfo[0])
                    {
                        sw.WriteLine("\"widgets/" + subDir.Name + "/i18n/" + i18nFile.Name + "\"|\"application/json\"");
                    }
                }
               
                var iconDir = new DirectoryInfo(Path.Combine(Program.QuadPath, "scripts", "hsfsweb", "icons"));
                // Every file in icons is tagged as image/svg+xml. That holds because CopyWebIcons
                // copies only *.svg files into this folder.
                foreach (FileInfo iconFile in iconDir.GetFiles())
                {
                    sw.WriteLine("\"icons/" + iconFile.Name + "\"|\"image/svg+xml\"");
                }
                // wIcons.json is always listed, so CopyWebIcons must have written it before this
                // runs.
                sw.WriteLine("\"wIcons.json\"|\"application/json\"");

            }
            
            // createupload for upload, dann löschen
            var zipFilePath = Path.Combine(Program.HSUpload, "hsfsweb.zip");
            // An existing zip is deleted first so the new archive does not start from the previous
            // contents.
            if (File.Exists(zipFilePath))
            {
                File.Delete(zipFilePath);
            }

            var zip = new Zip(zipFilePath, null);
            var zipFolder = Path.Combine(Program.QuadPath, "scripts", "hsfsweb");
            zip.AddDirectory(zipFolder);
            zip.CreateZipFile(true);

            // The hsfsweb staging folder is deleted only after CreateZipFile has returned. If
            // zipping throws, the folder stays in place.
            if (Directory.Exists(zipFolder))
            {
                Directory.Delete(zipFolder, true);
            }
        }

        /// <summary>
        /// Entry point that scans the configured public folder recursively.
        /// </summary>
        public static void ScanFolder()
        {
            ScanFolders(Program.PublicPath);
        }

        /// <summary>
        /// Copies the files of a folder and then decides per subfolder how deep to go, depending on
        /// the design selection. Exceptions are caught at three levels: per file, per subfolder and
        /// for the folder as a whole. An unreadable item therefore only skips that item, or that
        /// subfolder, and is logged as fatal.
        /// </summary>
        private static void ScanFolders(string folder)
        {
            Logger.LogInfo("ScanFolder: " + folder);
            DirectoryInfo dir = null;
            try
            {
                dir = new DirectoryInfo(folder);
                foreach (FileInfo fi in dir.GetFiles())
                {
                    try
                    {
                        Process(fi);
                    }
                    catch (Exception e)
                    {
                        Logger.LogError("Public.ScanFolder.fi:\n" + e.ToString(), Logger.ErrorType.Fatal, "public", Logger.ItemType.None, fi.FullName);
                    }
                }

                foreach (DirectoryInfo di in dir.GetDirectories())
                {
                    try
                    {
                        // design_0 takes this branch only while Design.UseDesign[0] is false, and
                        // then only its *.xaml.zip files are copied.
                        if (di.Name == "design_0" && !Design.UseDesign[0])
                        {
                            // design_0 nur nehmen wenn kein anderes Design ausgewählt ist (0 | member = ein der Bits gesetzt ist => 0 = nix gesetzt)
                            ScanCommonFolder(di.FullName);
                        }
                        else if (Design.UseDesign.IsSelected(di.Name))
                        {
                            // Selected design folders are scanned recursively, so all their nested
                            // files are copied.
                            ScanFolders(di.FullName);
                        }
                        else
                        {
                            // Any other subfolder contributes only its own top-level files. Its
                            // nested subfolders are not visited.
                            foreach (FileInfo fi in di.GetFiles())
                            {
                                try
                                {
                                    Process(fi);
                                }
                                catch (Exception e)
                                {
                                    Logger.LogError("Public.ScanFolder.fi:\n" + e.ToString(), Logger.ErrorType.Fatal, "public", Logger.ItemType.None, fi.FullName);
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.LogError("Public.ScanFolder.d:\n" + e.ToString(), Logger.ErrorType.Fatal, "public", Logger.ItemType.None, di.FullName);
                    }
                }
            }
            catch (Exception e)
            {
                // If the DirectoryInfo constructor itself threw, dir is still null, so the log
                // falls back to the folder string.
                Logger.LogError("Public.ScanFolder.di:\n" + e.ToString(), Logger.ErrorType.Fatal, "public", Logger.ItemType.None, dir?.FullName ?? folder);
            }
        }

        /// <summary>
        /// Copies only the *.xaml.zip files directly inside the folder, with no recursion. Errors
        /// are logged per file.
        /// </summary>
        private static void ScanCommonFolder(string folder)
        {
            Logger.LogInfo("ScanFolder: " + folder);
            DirectoryInfo dir = new DirectoryInfo(folder);
            foreach (FileInfo fi in dir.GetFiles("*.xaml.zip"))
            {
                try
                {
                    Process(fi);
                }
                catch (Exception e)
                {
                    Logger.LogError("Public.ScanCommonFolder.fi:\n" + e.ToString(), Logger.ErrorType.Fatal, "public", Logger.ItemType.None, fi.FullName);
                }
            }
        }

        /// <summary>
        /// Strips PublicPath from the full name to get the relative part. For example, with
        /// PublicPath "C:\pub" the file "C:\pub\img\a.png" becomes "\img\a.png". That file is
        /// copied to OutputPath + "\hsupload\quad\public\img\a.png", overwriting any existing file.
        /// </summary>
        private static void Process(FileInfo fi)
        {
            string clientPath = fi.FullName.Replace(Program.PublicPath, "");
            string outputDir = Program.OutputPath + "\\hsupload\\quad\\public" + clientPath;
            FileIO.CheckDirectory(outputDir);
            fi.CopyTo(outputDir, true);
            // Registers "quad\public\img\a.png", which Systems.write_index_fix later turns into
            // "quad/public/img/a.png" with the value -1.
            Systems.PublicFiles.Add("quad\\public" + clientPath);
        }
    }
}
