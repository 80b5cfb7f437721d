/*
 * Checks that an assembly file targets the .NET runtime generation a caller requires. LoadAssembly
 * stores the path and required major version, checks the directory, then runs LoaderCallback in a
 * temporary AppDomain that loads the file for reflection only and is unloaded afterwards. A
 * mismatch ends in an exception thrown back to the caller.
 */
using System;
using System.IO;
using System.Security;
using System.Reflection;

namespace de.cyteza.config_lib.Core
{
  /// <summary>
  /// [Serializable] lets the instance, with its file and version fields, be carried into the
  /// secondary domain when DoCallBack runs LoaderCallback.
  /// </summary>
  [Serializable]
  internal sealed class AssemblyValidator
  {
  	#region ~~~ attributes ~~~
    private static AssemblyValidator loader;
    private string file;
    private int requiredRuntimeVersion;
    #endregion
    
    #region ~~~ constructor ~~~
    private AssemblyValidator() {}
    #endregion

    #region -- properties --
    /// <summary>
    /// Created on first access and then reused, so each LoadAssembly call overwrites the fields
    /// left by the previous one.
    /// </summary>
    internal static AssemblyValidator Loader
    {
      get
      {
        if (AssemblyValidator.loader == null)
        {
          AssemblyValidator.loader = new AssemblyValidator();
        }
        return AssemblyValidator.loader;
      }
    }
    #endregion
    
    public void LoadAssembly(string file, int requiredRuntimeVersion)
    {
      if (file == null)
      {
        throw new ArgumentNullException("file");
      }
      this.file = file;
      this.requiredRuntimeVersion = requiredRuntimeVersion;
      CheckDirectory();
      
      AppDomain secondaryDomain = null;
      try
      {
        secondaryDomain = AppDomain.CreateDomain("QuadConfigIntrospectionAppDomain");
        secondaryDomain.DoCallBack(new CrossAppDomainDelegate(LoaderCallback));
      }
      finally
      {
        AppDomain.Unload(secondaryDomain);
      }
    }

    private void LoaderCallback()
    {
      Assembly assembly = Assembly.ReflectionOnlyLoadFrom(file);
      CheckRuntimeVersion(assembly);
    }

    private void CheckDirectory()
    {
      if (requiredRuntimeVersion < 4
          && !Directory.Exists(Path.GetDirectoryName(file)))
      {
        throw new DirectoryNotFoundException(
          String.Format("Missing .NET 3.5 directory."));
      }
    }

    private void CheckRuntimeVersion(Assembly assembly)
    {
      string imageRuntimeVersion = assembly.ImageRuntimeVersion;
      int version = requiredRuntimeVersion;
      if (imageRuntimeVersion.Length > 1)
      {
        // ImageRuntimeVersion reads like "v4.0.30319", so index 1 is the major digit, here 4; a
        // non-digit there makes TryParse leave 0.
        Int32.TryParse(imageRuntimeVersion[1].ToString(), out version);
      }
      bool invalid;
      // Required 2 rejects newer images, e.g. a v4 image; required 4 or any other value rejects
      // older ones, e.g. a v2 image.
      switch (requiredRuntimeVersion)
      {
        case 2:
          invalid = version > requiredRuntimeVersion;
          break;
        case 4:
        default:
          invalid = version < requiredRuntimeVersion;
          break;
      }
      if (invalid)
      {
        throw new BadImageFormatException(
          String.Format("Invalid .NET {0} assembly.",
                        requiredRuntimeVersion == 4 ? "4.5" : "3.5"));
      }
    }
  }
}
