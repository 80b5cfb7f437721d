using System.IO;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace dalnetix {
  /// <summary>Class for simple text log. </summary>
  /// <remarks>Setup a simple Error and Info Logging System. Standard use: call <see cref="CLog.init"/> in the first step from the application. In all errors and info event <see cref="CLog.logError"/> and <see cref="CLog.logInfo"/> will be called.</remarks>
  static public class CLog {
    const string DateTimeISO = "yyyy'-'MM'-'dd' 'HH':'mm':'ss'.'fff"; // ISO 8601 time string.

    static string myErrPath;
    static string myInfoPath;

    public static void init(string _errorPath, string _infoPath) {
      myErrPath = _errorPath;
      myInfoPath = _infoPath;
      logError("START", "Starting Error-Log", null);
      logInfo("START", "Starting Info-Log");
    }

    public static void logError(string _module, string _msg, Exception _ex) {
      try {
        if (myErrPath != null && myErrPath.Length > 0) {
          lock (myErrPath) {
            checkFile(myErrPath);
            StreamWriter sw = File.AppendText(myErrPath);
            try {
              // --- help line ---
              string s1 = "====================================";
              string s2 = "------------------------------------";
              for (int i = 0; i < _module.Length; i++) {
                s1 += "=";
                s2 += "-";
              }
              sw.WriteLine(s1);
              sw.WriteLine("--- " + _module + " --- " + System.DateTime.Now.ToString(DateTimeISO) + " ---");
              sw.WriteLine(s1);
              sw.WriteLine(_msg);
              if (_ex != null) {
                sw.WriteLine(s2);
                sw.WriteLine(_ex.ToString());
              }
              sw.WriteLine("");
            } finally {
              sw.Close();
            }
          }
        }
      } catch {
        // Ignore error ... , log is not important enough to handle the situation
      }
    }

    /// <summary>Error codes that name the part of the client a message comes from.</summary>
    public static class ISugar {
      public static class Ecode {
        public const int QUAD = 1;
      }
    }

    public static void logError(string _msg) {
      logError("Error", _msg, null);
    }

    public static void logError(string _module, Exception _ex) {
      logError(_module, _ex.ToString(), null);
    }

    public static void logError(int _level, string _module, Exception _ex) {
      logError(_module, _ex.ToString(), null);
    }

    public static void logError(int _level, string _module, string _msg, Exception _ex) {
      logError(_module, _msg, _ex);
    }
    public static void logError(int _level, string _module, string _msg) {
      logError(_module, _msg, null);
    }

    public static void logInfo(string _module, string _msg) {
      try {
        if (myInfoPath != null && myInfoPath.Length > 0) {
          lock (myInfoPath) {
            checkFile(myInfoPath);
            StreamWriter sw = File.AppendText(myInfoPath);
            try {
              // --- help line ---
              string s1 = "====================================";
              for (int i = 0; i < _module.Length; i++) {
                s1 += "=";
              }

              sw.WriteLine(s1);
              sw.WriteLine("--- " + _module + " --- " + System.DateTime.Now.ToString(DateTimeISO) + " ---");
              sw.WriteLine(s1);
              sw.WriteLine(_msg);
              sw.WriteLine("");
            } finally {
              sw.Close();
            }
          }
        }
      } catch {
        // Ignore error ... , log is not important enough to handle the situation
      }
    }

    public static void logInfo(string _msg) {
      logInfo("Info", _msg);
    }

    public static void logInfo(int _level, string _module, string _msg) {
      logInfo(_module, _msg);
    }

    private static void checkFile(string _path) {
      try {
        if (File.Exists(_path)) {
          FileInfo _f = new FileInfo(_path);
          if (_f.Length > 500000) {
            // --- Create Backup-File and start over ---
            if (File.Exists(_path + ".bak")) {
              File.Delete(_path + ".bak");
            }
            File.Move(_path, _path + ".bak");
          }
        }
      } catch {
        // ignore ---
      }
    }

  }

}
