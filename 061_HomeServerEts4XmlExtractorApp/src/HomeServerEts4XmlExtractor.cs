/*
 * Parses the command line of a console tool that works on KNX project files, hands each request to
 * a library factory, and turns the outcome into the process exit code. Main first asks
 * EvaluateRequestedFunctionality which command the first argument names. It then checks the
 * argument count for that command, detects a trailing /log flag and calls the matching collector
 * or converter. Every branch reports its result by writing the shared static
 * Error.LastEncounteredError, and Main returns the number ErrorCodeConverter maps that value to.
 * Rejected argument counts print the usage text from DisplayHelpText.
 */
using System;
using Selsatia.HomeServer.Ets4Xml2Hsxml2;
using Selsatia.HomeServer.Ets4Xml2Hsxml2.PreSchema20;
using Selsatia.HomeServer.Ets4Xml2Hsxml2.Shared;
using Selsatia.HomeServer.Ets4Xml2Hsxml2.Interfaces;

namespace HomeServerEts4XmlExtractorApp
{
    /// <summary>
    /// Holds no state of its own; results travel only through the shared error value in Error.
    /// </summary>
    public class HomeServerEts4XmlExtractor
    {
        /// <summary>
        /// Any exception thrown while a command runs inside the try block is caught below and
        /// reported as UnknownError instead of ending the process.
        /// </summary>
        public static int Main(string[] args)
        {
            // Only the CollectProjectList and GetGroupAddressStructure branches read this flag;
            // the conversion branch passes true or false directly, depending on which count check
            // matched.
            var extendedLogShallBeApplied = false;

            try
            {
                switch (EvaluateRequestedFunctionality(args))
                {
                    case ExtractorFunction.CollectProjectList:

                        // The Length == 4 guard keeps args[3] in range; four arguments whose last
                        // one is not /log still pass the count check below, with logging left off.
                        if (args.Length == 4 && args[3].ToUpper() == "/LOG")
                        {
                            extendedLogShallBeApplied = true;
                        }
                                               
                        // Accepted forms are L [project] [result] and the same plus one more
                        // argument, e.g. 'L a.knxproj out.xml /LOG' has Length 4 and turns logging
                        // on.
                        if (args.Length < 3 || args.Length > 4)
                        {
                            Error.LastEncounteredError = ErrorCode.ArgumentCountInvalid;
                            Console.WriteLine("Invalid count of arguments.");
                            Console.WriteLine("For correct use see below: ");
                            DisplayHelpText();
                        }
                        else
                        {
                            // args[1] is the project file and args[2] the result file; the error
                            // code the collector returns becomes the exit code.
                            Error.LastEncounteredError = ProjectInfoCollectorFactory.Create(args[1],
                                                                                            args[2],
                                                                                            extendedLogShallBeApplied)
                                                                                    .CollectProjectListAndWriteResultFile();
                        }

                        break;

                    case ExtractorFunction.ConvertKnxprojToHsxml2:

                        // Reading the last element stays in range because args holds at least the
                        // command name here. A trailing /log, in any case, shifts every accepted
                        // count up by one: 6 or 7 with it, 5 or 6 without, the longer form
                        // carrying a password at args[5].
                        if (args[args.Length - 1].ToUpper() == "/LOG")
                        {
                            if (args.Length == 6)
                            {
                                // args[1] is the project and args[4] the project id; the working
                                // folder is disposed when the using block ends, so the conversion
                                // that reads workingfolder.Path has to complete inside it.
                                using (IWorkingfolder workingfolder = new WorkingDirectoryFactory().Create(args[1],
                                                                                                           args[4]))
                                {
                                        // Arguments to Create are the project, hsxml2 target,
                                        // result file, id, folder path and the log flag, here true
                                        // because /log was given.
                                        Error.LastEncounteredError = new KnxprojToHsxml2ConverterFactory().Create(args[1],
                                                                                                  args[2],
                                                                                                  args[3],
                                                                                                  args[4],
                                                                                                  workingfolder.Path,
                                                                                                  true)
                                                                          .ExecuteConversionKnxprojToHsxml2();
                                }
                            }
                            else if (args.Length == 7)
                            {
                                // Seven arguments with /log means args[5] is a password, so the
                                // folder comes from the variant that tries to open a
                                // password-protected project, e.g. 'C p.knxproj o.hsxml2 r.xml id
                                // pw /log'.
                                using (IWorkingfolder workingfolder = new WorkingDirectoryFactory().CreateAndTryExtractPasswordProtectedProject(args[1],
                                                                                                                                                 args[4],
                                                                                                                                                 args[5]))
                                {
                                        // Same call as the unprotected case, with the password
                                        // inserted after the id.
                                        Error.LastEncounteredError = new KnxprojToHsxml2ConverterFactory().Create(args[1],
                                                                                                                  args[2],
                                                                                                                  args[3],
                                                                                                                  args[4],
                                                                                                                  args[5],
                                                                                                                  workingfolder.Path,
                                                                                                                  true)
                                                                          .ExecuteConversionKnxprojToHsxml2();
                                }
                            }
                            else
                            {
                                Error.LastEncounteredError = ErrorCode.ArgumentCountInvalid;
                                Console.WriteLine("Invalid count of arguments.");
                                Console.WriteLine("For correct use see below: ");
                                DisplayHelpText();
                            }
                        }
                        else
                        {
                            // Without /log the same two layouts apply, one position shorter: 5
                            // arguments without a password, 6 with args[5] as the password.
                            if (args.Length == 5)
                            {
                                using (IWorkingfolder workingfolder = new WorkingDirectoryFactory().Create(args[1],
                                                                                                           args[4]))
                                {
                                        Error.LastEncounteredError = new KnxprojToHsxml2ConverterFactory().Create(args[1],
                                                                                                  args[2],
                                                                                                  args[3],
                                                                                                  args[4],
                                                                                                  workingfolder.Path,
                                                                                                  false)
                                                                          .ExecuteConversionKnxprojToHsxml2();
                                }
                            }
                            else if (args.Length == 6)
                            {
                                // args[5] is read as the password here, not as a log flag, because
                                // the last argument was not /log.
                                using (IWorkingfolder workingfolder = new WorkingDirectoryFactory().CreateAndTryExtractPasswordProtectedProject(args[1],
                                                                                                                                                 args[4],
                                                                                                                                                 args[5]))
                                {
                                        Error.LastEncounteredError = new KnxprojToHsxml2ConverterFactory().Create(args[1],
                                                                                                                  args[2],
                                                                                                                  args[3],
                                                                                                                  args[4],
                                                                                                                  args[5],
                                                                                                                  workingfolder.Path,
                                                                                                                  false)
                                                                          .ExecuteConversionKnxprojToHsxml2();
                                }
                            }
                            else
                            {
                                Error.LastEncounteredError = ErrorCode.ArgumentCountInvalid;
                                Console.WriteLine("Invalid count of arguments.");
                                Console.WriteLine("For correct use see below: ");
                                DisplayHelpText();
                            }
                        }

                        break;

                    case ExtractorFunction.GetGroupAddressStructureFromProtectedProject:

                        // args[0] is the command, so indexing the last element is in range even
                        // for a lone 'G'.
                        if (args[args.Length - 1].ToUpper() == "/LOG")
                        {
                            extendedLogShallBeApplied = true;
                        }

                        // args[4] is always passed as the password, so this command needs five
                        // arguments, or six when the sixth is /log; a sixth argument that is not
                        // /log is accepted and not read. Example: 'G p r id pw /log' has Length 6
                        // and passes, while 'G p r id /log' has Length 5 and fails the lower bound
                        // of 6.
                        if (args.Length < (extendedLogShallBeApplied ? 6 : 5) || args.Length > 6)
                        {
                            Error.LastEncounteredError = ErrorCode.ArgumentCountInvalid;
                            Console.WriteLine("Invalid count of arguments.");
                            Console.WriteLine("For correct use see below: ");
                            DisplayHelpText();
                        }
                        else
                        {
                            // args[3] is the project id and args[4] the password handed to the
                            // collector, which reads the protected project.
                            Error.LastEncounteredError = ProjectInfoCollectorFactory.Create(args[1],
                                                                                            args[2],
                                                                                            extendedLogShallBeApplied)
                                                                                    .GetProjectInfoFromProtectedProject(args[3],
                                                                                                                        args[4]);
                        }

                        break;

                    // Help and Failure leave Error.LastEncounteredError untouched, so the exit
                    // code is whatever that shared value already held.
                    case ExtractorFunction.DisplayHelp:
                        DisplayHelpText();
                        break;

                    case ExtractorFunction.Failure:
                        Console.WriteLine("An error occurred.");
                        break;

                    default:
                        break;
                }
            }
            catch (Exception ex)
            {

                // Any exception from a factory, a conversion or the disposal of a working folder
                // lands here and is reported as UnknownError, with only its message printed.
                Error.LastEncounteredError = ErrorCode.UnknownError;
                Console.WriteLine($"Error: {ex.Message}");
            }

            // Error.LastEncounteredError is the only channel from the branches to the exit code;
            // ErrorCodeConverter maps it to the number the process returns.
            return ErrorCodeConverter.GetNumberForErrorCode(Error.LastEncounteredError);
        }

        /// <summary>
        /// Prints the usage text; it runs for no arguments, for a sole /?, and after every argument
        /// count rejection.
        /// </summary>
        private static void DisplayHelpText()
        {
            Console.WriteLine("This tool provides 3 funcionalties: ");
            Console.WriteLine("HomeServerEts4XmlExtractor CollectProjectList [project] [result] or");
            Console.WriteLine("HomeServerEts4XmlExtractor L [project] [result]");
            Console.WriteLine("HomeServerEts4XmlExtractor GetGroupAddressStructure [project] [result] [id] [password] or");
            Console.WriteLine("HomeServerEts4XmlExtractor G [project] [result] [id] [password]");
            Console.WriteLine("HomeServerEts4XmlExtractor ConvertKnxprojToHsxml2 [project] [hsxml2] [result] [id] [password] or");
            Console.WriteLine("HomeServerEts4XmlExtractor C [project] [hsxml2] [result] [id] [password]");
            Console.WriteLine("");
            Console.WriteLine("[project]  = source knxproj file.");
            Console.WriteLine("[result]   = the target resource file containing the result lists.");
            Console.WriteLine("[hsxml2]   = the target file that shall be created.");
            Console.WriteLine("[id]       = the identifier of the project to be converted.");
            Console.WriteLine("[password] = (optional) the password for protected target projects");
            Console.WriteLine("");
            Console.WriteLine("Optionally, extended logging can be turned on by adding '/log' as last parameter.");
            Console.WriteLine("The log output is written to the console.");
        }

        /// <summary>
        /// Maps the first argument to a command, ignoring case through ToUpper, so 'l', 'L' and
        /// 'collectprojectlist' all select CollectProjectList.
        /// </summary>
        private static ExtractorFunction EvaluateRequestedFunctionality(string[] args)
        {
            // Only an empty argument list or exactly one '/?' means help; '/?' followed by more
            // arguments reaches the switch and yields Failure. The Length == 0 test also keeps
            // args[0] below in range.
            if (args.Length == 0 ||
                (args.Length == 1 && args[0] == "/?"))
            {
                return ExtractorFunction.DisplayHelp;
            }

            switch (args[0].ToUpper())
            {
                case "L":
                case "COLLECTPROJECTLIST":
                    return ExtractorFunction.CollectProjectList;

                case "G":
                case "GETGROUPADDRESSSTRUCTURE":
                    return ExtractorFunction.GetGroupAddressStructureFromProtectedProject;

                case "C":
                case "CONVERTKNXPROJTOHSXML2":
                    return ExtractorFunction.ConvertKnxprojToHsxml2;

                // Any other first argument yields Failure, which Main answers with a generic error
                // line rather than the help text.
                default:
                    return ExtractorFunction.Failure;
            }
        }
    }
}
