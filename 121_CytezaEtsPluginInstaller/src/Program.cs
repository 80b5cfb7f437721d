/*
 * Installs plugin files. It handles either one path given after "-path" on the command line or a
 * series of requests read from a named pipe whose name is the first argument. Each request is a
 * PluginInstallerMessage that RunCommand checks, sends to the compatibility installer by
 * extension, and fills with ErrorCode and ErrorMessage. In pipe mode the same message goes back to
 * the peer, so each reply matches its request. Exceptions that escape become the process exit code
 * as an HRESULT.
 */
using System;
using System.IO;
using System.IO.Pipes;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Binary;
using log4net;
using Cyteza.Ets.Compatibility;

namespace Cyteza.Ets.PluginInstaller
{
    class Program
    {
        static void Main(string[] args)
        {
            log4net.Config.XmlConfigurator.Configure();
            var log = LogManager.GetLogger("PluginInstaller");
            try
            {
                // Anything other than "-path" followed by a value is taken as a pipe name; with no
                // arguments at all, args[0] throws and the outer catch sets the exit code.
                if (args.Length >= 2 && args[0] == "-path")
                {
                    var message = new PluginInstallerMessage { Path = args[1] };
                    RunCommand(message, log);
                    // The exit code is 0 for an install, 1 for nothing to install, or an HRESULT
                    // otherwise.
                    Environment.ExitCode = message.ErrorCode;
                }
                else
                {
                    using (var stream = new NamedPipeClientStream(".", args[0], PipeDirection.InOut))
                    {
                        stream.Connect();

                        var formatter = new BinaryFormatter();

                        while (true)
                        {
                            var message = (PluginInstallerMessage) formatter.Deserialize(stream);

                            // A message with a null Path ends the session and gets no reply.
                            if (message.Path == null)
                                break;

                            RunCommand(message, log);

                            // The reply is sent only after RunCommand finishes, so the client must
                            // wait for it before sending the next request.
                            formatter.Serialize(stream, message);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
                Environment.ExitCode = Marshal.GetHRForException(ex);
            }
        }

        private static void RunCommand(PluginInstallerMessage command, ILog log)
        {
            log.Info(command.Path);

            // A missing file is reported with the FileNotFoundException HRESULT, without throwing.
            if (!File.Exists(command.Path))
            {
                command.ErrorCode = Marshal.GetHRForException(new FileNotFoundException());
                command.ErrorMessage = "File not found";
                log.WarnFormat("File not found: {0}", command.Path);
            }
            else
            {
                // The comparison ignores case, so "Plugin.DLL" is also handled here.
                if (String.Equals(Path.GetExtension(command.Path), ".dll", StringComparison.OrdinalIgnoreCase))
                {
                    try
                    {
                        if (Cyteza.Ets.Compatibility.PluginInstaller.InstallDll(command.Path, false))
                        {
                            command.ErrorCode = 0;
                        }
                        else
                        {
                            // A false result from the installer is reported as 1, the same code
                            // the fallback branch uses.
                            command.ErrorCode = 1;
                            command.ErrorMessage = "Needs no installation";
                        }
                    }
                    catch (Exception ex)
                    {
                        // Installer exceptions are caught for each message, so one failure does
                        // not end the pipe loop.
                        log.Warn(command.Path, ex);
                        command.ErrorCode = Marshal.GetHRForException(ex);
                        command.ErrorMessage = ex.Message;
                    }
                }
                else if (String.Equals(Path.GetExtension(command.Path), ".msi", StringComparison.OrdinalIgnoreCase))
                {
                    try
                    {
                        if (Cyteza.Ets.Compatibility.PluginInstaller.InstallMsi(command.Path))
                        {
                            command.ErrorCode = 0;
                        }
                        else
                        {
                            command.ErrorCode = 1;
                            command.ErrorMessage = "Needs no installation";
                        }
                    }
                    catch (Exception ex)
                    {
                        log.Warn(command.Path, ex);
                        command.ErrorCode = Marshal.GetHRForException(ex);
                        command.ErrorMessage = ex.Message;
                    }
                }
                else
                {
                    // Files with any other extension are reported like a file with nothing to
                    // install.
                    command.ErrorCode = 1;
                    command.ErrorMessage = "Needs no installation";
                }
            }
        }
    }
}
