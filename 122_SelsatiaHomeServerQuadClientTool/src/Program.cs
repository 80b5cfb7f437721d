/*
 * Command-line entry point that parses switches into the shared Arguments dictionary, then either
 * prints usage or version text or passes mode, target, source and file list to Processor.Process.
 * SplitArgs turns each raw argument into a key/value pair and Main merges these over the defaults.
 * SetMode reads the mode back from that dictionary, so parsing must finish first. The resulting
 * Status becomes the exit code through Exit, which also ends the process, and unhandled exceptions
 * are logged and end it with Failure.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Text.RegularExpressions;

namespace Selsatia.HomeServer.QuadClient.Tools.PrivilegedFileProcessor
{
  public sealed class Program
  {
    #region Fields

    internal static readonly AssemblyName AssemblyName = Assembly.GetExecutingAssembly().GetName();

    private const string UsageHint = "/mode:Installation|Removal /source:<source> /target:<target> <file[;file]>";

    /// <summary>
    /// Matches '/' or '-', optionally one more '-', then ?, h, u, help, usage or nothing, so '/?',
    /// '--help' and even a bare '/' or '--' request usage.
    /// </summary>
    private static readonly Regex UsageRegex = new Regex("^[/-]{1}[-]{0,1}([?hu]|help|usage|)$", RegexOptions.Compiled);
    private static readonly Regex VersionRegex = new Regex("^[/-]{1}[-]{0,1}(v|version)$", RegexOptions.Compiled);

    /// <summary>
    /// Defaults that parsed pairs overwrite; unknown option names are added as new keys, and a null
    /// value means the switch gave no value.
    /// </summary>
    private static Dictionary<string, string> Arguments = new Dictionary<string, string>{
      { "help", null },
      { "version", null },
      { "mode", Mode.None.ToString() },
      { "target", null },
      { "source", null },
      { "files", null }
    };

    private static char[] OptionValueSeparators = new[] { ':', '=' };

    #endregion Fields


    #region Methods

    [SuppressMessage("Microsoft.Maintainability", "CA1502", Justification = "It is (was) easier this way.")]
    private static void Main(string[] args)
    {
      AppDomain.CurrentDomain.UnhandledException += UnhandledExceptionHandler;
      Status status = Status.Success;

      if ((args == null) || (args.Length == 0))
      {
        PrintUsage();
      }
      else
      {
        var parsedArgs = SplitArgs(args);
        // SplitArgs returns an n-by-2 array, so Length is 2n and dividing by Rank 2 gives n rows:
        // three arguments give 6 / 2 = 3. Later pairs overwrite earlier ones, so of several plain
        // file arguments only the last is kept.
        for (int i = 0, iCount = (parsedArgs.Length / parsedArgs.Rank); i < iCount; i++)
        {
          if (Arguments.ContainsKey(parsedArgs[i, 0]))
          {
            Arguments[parsedArgs[i, 0]] = parsedArgs[i, 1];
          }
          else
          {
            Arguments.Add(parsedArgs[i, 0], parsedArgs[i, 1]);
          }
        }

        if ((Arguments["help"] != null) && (UsageRegex.IsMatch(Arguments["help"])))
        {
          PrintUsage();
        }
        else
        if ((Arguments["version"] != null) && (VersionRegex.IsMatch(Arguments["version"])))
        {
          PrintVersion();
        }
        else
        {
          var source = Arguments["source"];
          var target = Arguments["target"];
          var files = Arguments["files"];

          // At least three raw arguments are needed, e.g. /mode, /target and the file list. Exit
          // here ends the process, so the final Exit below only runs after usage or version
          // output.
          if (args.Length >= 3 && !string.IsNullOrEmpty(files))
          {
            Mode mode = SetMode();

            if (mode != Mode.None)
            {
              status = Processor.Process(mode, target, source, files);
            }
            else
            {
              status = Status.MissingMode;
            }
            Exit(status);
          }
          else
          {
            PrintUsage();
          }
        }
      }

      Exit(status, false);
    }

    [SuppressMessage("Microsoft.Design", "CA1814", Justification = "It is (was) easier this way.")]
    private static string[,] SplitArgs(string[] args)
    {
      var s = new string[args.Length, 2];

      for (int i = 0; i < args.Length; i++)
      {
        string option = args[i];

        if (UsageRegex.IsMatch(option))
        {
          s[i, 0] = "help";
          s[i, 1] = option;
        }
        else
        if (VersionRegex.IsMatch(option))
        {
          s[i, 0] = "version";
          s[i, 1] = option;
        }
        else
        if (option.StartsWith("/"))
        {
          // Splitting once on ':' or '=' keeps values that contain separators intact:
          // '/target:C:\app' gives 'target' and 'C:\app'. A switch with no value leaves its entry
          // null.
          var argParts = option.Substring(1).Split(OptionValueSeparators, 2);

          switch (argParts.Length)
          {
            case 0:
              // Invalid argument.
              break;

            default:
              s[i, 0] = argParts[0];

              if (argParts.Length > 1)
              {
                s[i, 1] = argParts[1];
              }

              break;
          }
        }
        else
        {
          // Anything not starting with '/' that is not a help or version switch, including
          // '-mode:x', is taken as the file list.
          s[i, 0] = "files";
          s[i, 1] = option;
        }
      }

      return s;
    }

    private static Mode SetMode()
    {
      Mode mode;

      // Names match case-insensitively, so 'removal' gives Removal; when parsing fails, including
      // for a null value, mode is the default None and Main reports MissingMode.
      Enum.TryParse(Arguments["mode"], true, out mode);

      return mode;
    }

    private static void Exit(Status status)
    {
      Exit(status, true);
    }

    private static void Exit(Status status, bool log)
    {
      // Combined Status flags become the exit code directly, e.g. UnknownDirectory gives 8.
      Environment.ExitCode = (byte)status;

      if (log)
      {
        string s = "{0}Result [{1}:{2}]: Processing {3}";
        // MissingMode reads as skipped, Success as successful and every other value as failed, so
        // Failure prints 'Result [1:Failure]: Processing failed.'
        var args = new object[] { Environment.NewLine, Environment.ExitCode, status,
          status == Status.MissingMode ? "skipped." :
          status == Status.Success ? "successful." : "failed." };

        Log(s, args);
      }

      Environment.Exit(Environment.ExitCode);
    }

    private static void UnhandledExceptionHandler(object sender, UnhandledExceptionEventArgs args)
    {
      string s = "Global Exception";

      try
      {
        if ((args != null) && (args.ExceptionObject != null))
        {
          var ex = args.ExceptionObject as Exception;
          if (ex != null)
          {
            string e = ex.Source;
            string m = ex.Message;
            string t = "?";

            if (ex.TargetSite != null)
            {
              t = ex.TargetSite.Name;
            }

            Log("{0} @ {1}.{2}: {3}{4}{5}", s, e, t, m, Environment.NewLine, ex.ToString());
          }
          else
          {
            Log("{0} @ {1}", s, args.ExceptionObject.GetType().FullName);
          }
        }
        else
        {
          Log("{0} @ {1}", s, sender.GetType().FullName);
        }
      }
      finally
      {
        // Exiting in finally ends the process with Failure even if building or writing the log
        // message throws.
        Exit(Status.Failure);
      }
    }

    internal static void Log(string format, params object[] args)
    {
      Log(StreamType.Out, format, args);
    }

    internal static void LogError(string format, params object[] args)
    {
      Log(StreamType.Error, format, args);
    }

    internal static void Log(StreamType stream, string format, params object[] args)
    {
      switch (stream)
      {
        case StreamType.Out:
          Console.Out.WriteLine(format, args);
          break;

        case StreamType.Error:
          Console.Error.WriteLine(format, args);
          break;

        default:
          // StreamType.In has no stream of its own and falls back to standard output.
          Console.WriteLine(format, args);
          break;
      }
    }

    internal static void Print(string text)
    {
      Console.Write(text);
    }

    private static void PrintUsage()
    {
      Log("{0}Usage:{0}{1} {2}", Environment.NewLine, AssemblyName.Name, UsageHint);
    }

    private static void PrintVersion()
    {
      Log("{0}{1} {2}{0}Version: {3}", Environment.NewLine, AssemblyName.Name,
        AssemblyName.Version.ToString(2), AssemblyName.Version.ToString(4));
    }

    #endregion Methods


    #region Types

    public enum Mode : byte
    {
      None = 0,
      Installation = 1,
      Removal = 2
    }

    /// <summary>
    /// Flags so Process can OR Failure onto another value; every value fits in the byte used as the
    /// exit code.
    /// </summary>
    [Flags]
    public enum Status : byte
    {
      Success = 0,

      Failure = 1,
      MissingMode = 1 << 1,
      IOError = 1 << 2,
      UnknownDirectory = 1 << 3,
      UnknownFile = 1 << 4
    }

    public enum StreamType : byte
    {
      In = 0,
      Out = 1,
      Error = 2
    }

    #endregion Types
  }
}
