/*
 * Copies or deletes a list of relative file paths under a target directory, reporting problems
 * through Program's logging. Process checks that the target exists, splits the file list and hands
 * it to Install or Remove. Any exception thrown there becomes a Failure status, while a missing
 * individual file is only logged and leaves the status at Success.
 */
using System;
using System.IO;

namespace Selsatia.HomeServer.QuadClient.Tools.PrivilegedFileProcessor
{
  internal static class Processor
  {
    internal static Program.Status Process(Program.Mode mode, string target, string source, string files)
    {
      if (!Directory.Exists(target))
      {
        Program.LogError("{0}Target directory not found: [{1}].", Environment.NewLine, target);
        return Program.Status.UnknownDirectory;
      }

      var status = Program.Status.Success;
      try
      {
        // On Windows the separator is ';', so "bin\a.dll;readme.txt" yields two relative paths,
        // each combined with source and target below.
        var _files = files.Split(Path.PathSeparator);

        switch (mode)
        {
          case Program.Mode.Installation:
            Install(target, source, _files);
            break;

          case Program.Mode.Removal:
            Remove(target, _files);
            break;
        }
      }
      catch (Exception ex)
      {
        Program.LogError("Error:{0}{1}", Environment.NewLine, ex.ToString());
        status |= Program.Status.Failure;
      }

      return status; 
    }

    private static void Install(string target, string source, params string[] files)
    {
      foreach (var file in files)
      {
        var sourceFile = Path.Combine(source, file);
        if (File.Exists(sourceFile))
        {
          var targetFile = Path.Combine(target, file);
          // For a bare file name GetDirectoryName is empty and this resolves to target itself,
          // which already exists; subfolders are created before the copy, which overwrites any
          // existing file.
          Directory.CreateDirectory(Path.Combine(target, Path.GetDirectoryName(file)));
          File.Copy(sourceFile, targetFile, true);
        }
        else
        {
          Program.LogError("{0}File not found: [{1}].", Environment.NewLine, sourceFile);
        }
      }
    }

    private static void Remove(string target, params string[] files)
    {
      foreach (var file in files)
      {
        var targetFile = Path.Combine(target, file);
        var targetDirectory = Path.Combine(target, Path.GetDirectoryName(file));

        if (File.Exists(targetFile))
        {
          File.Delete(targetFile);

          // Only the file's immediate parent folder is removed, and only when it is now empty and
          // is not target itself.
          if (!string.IsNullOrEmpty(Path.GetDirectoryName(file)) && Directory.GetFileSystemEntries(targetDirectory).Length == 0)
          {
            Directory.Delete(targetDirectory, true);
          }
        }
        else
        {
          Program.LogError("{0}File not found: [{1}].", Environment.NewLine, targetFile);
        }
      }

    }
  }
}
