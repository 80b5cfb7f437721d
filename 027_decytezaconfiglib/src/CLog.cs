/*
 * Sends log messages to an optional UI callback and to a text file of limited size. Error, Msg and
 * Warn are separate, lazily created instances, each with its own file path from Init and its own
 * OnLog handler. Without Init, an instance only reaches the callback. Exceptions go to the file in
 * full, while the UI receives only a message or a translated key.
 */
using System;
using System.IO;

namespace de.cyteza.config_lib
{
    public sealed class CLog
    {
        /// <summary>
        /// Every separator is quoted as a literal, so the timestamp looks the same in every
        /// culture.
        /// </summary>
        private const string DateTimeISO = "yyyy'-'MM'-'dd' 'HH':'mm':'ss'.'fff";

        private static CLog error;
        private static CLog msg;
        private static CLog warn;


        //singelton
        public static CLog Error { get { if (error == null) error = new CLog(); return error; } }
        public static CLog Msg { get { if (msg == null) msg = new CLog(); return msg; } }
        public static CLog Warn { get { if (warn == null) warn = new CLog(); return warn; } }

        private string path;

        public delegate void delegateOnLog(string message, object tag);
        /// <summary>
        /// Receives each non-empty UI message; every call made inside this class passes null as the
        /// tag.
        /// </summary>
        public delegateOnLog OnLog = null;

        private CLog()
        {
        }

        public void Init(string path)
        {
            this.path = path;
        }

        public void Log(string message)
        {
            LogUI(message, null);
            LogFile(message);
        }

        public void Log(string module, string key, Exception e)
        {
            Log(key, e);
        }

        /// <summary>
        /// The key is translated through CTranslate.Lng; keys that are unknown or lack a leading
        /// "#" are logged unchanged.
        /// </summary>
        public void Log(string key, Exception e)
        {
            if (!string.IsNullOrEmpty(key))
            {
                var message = CTranslate.Lng.Translate(key);
                LogUI(message, null);
                LogFile(message);
            }

            if (e != null)
            {
                LogException(e);
            }
        }

        /// <summary>
        /// The UI sees only e.Message, while the file gets the full exception through LogException.
        /// </summary>
        public void Log(Exception e)
        {
            if (e != null)
            {
                LogUI(e.Message, null);
                LogException(e);
            }
        }

        private void LogException(Exception e)
        {
            if (e != null)
            {
                // A null or empty part, such as a missing StackTrace, produces no line, because
                // LogFile skips empty messages.
                LogFile("*** " + e.ToString());
                LogFile(e.Source);
                LogFile(e.StackTrace);
                LogFile("---");
            }
        }

        public void LogFile(string message)
        {
            // Every failure, including an unwritable path, is swallowed, so logging never throws
            // to the caller.
            try
            {
                if (!string.IsNullOrEmpty(path) && !string.IsNullOrEmpty(message))
                {
                    lock (path)
                    {
                        if (File.Exists(path))
                        {
                            try
                            {
                                FileInfo fi = new FileInfo(path);
                                // Once the file passes 100000 bytes it is renamed to path.bak,
                                // replacing any older backup, so at most two files exist and the
                                // next line starts a new file. Rotation errors are ignored and the
                                // write goes ahead.
                                if (fi.Length > 100000)
                                {
                                    if (File.Exists(path + ".bak"))
                                    {
                                        File.Delete(path + ".bak");
                                    }

                                    File.Move(path, path + ".bak");
                                }
                            }
                            catch
                            {
                            }
                        }

                        using (StreamWriter sw = File.AppendText(path))
                        {
                            sw.WriteLine("[" + DateTime.Now.ToString(DateTimeISO) + "] " + message);
                        }
                    }
                }
            }
            catch
            {
            }

        }

        public void LogUI(string message, object tag)
        {
            if ((OnLog != null) && !string.IsNullOrEmpty(message))
            {
                OnLog.Invoke(message, tag);
            }
        }
    }
}
