/*
 * Turns an ErrorCode into the number that stands for it, with 0 for Ok and 1 to 12 for the listed
 * failures.
 */
namespace Selsatia.HomeServer.Ets4Xml2Hsxml2.Shared
{
    /// <summary>
    /// Provides methods to convert the ErrorCode enum into an error code number.
    /// </summary>
    public class ErrorCodeConverter
    {
        /// <summary>
        /// Gets the number that identifies the specified ErrorCode.
        /// </summary>
        public static int GetNumberForErrorCode(ErrorCode returnCode)
        {
            // Each listed code has its own number; any code not listed shares 15, so those cannot
            // be told apart by number.
            switch (returnCode)
            {
                case ErrorCode.Ok:
                    return 0;

                case ErrorCode.ProjectFileDoesNotExist:
                    return 1;

                case ErrorCode.ResultFileCannotBeCreated:
                    return 2;

                case ErrorCode.GroupAddressOutOfRange:
                    return 3;

                case ErrorCode.ProjectFolderContainsNoProjectFile:
                    return 4;

                case ErrorCode.NotExactlyOneProjectNodeInXml:
                    return 5;

                case ErrorCode.PasswordIncorrect:
                    return 6;

                case ErrorCode.ProjectWithSpecifiedIdNotExist:
                    return 7;

                case ErrorCode.PasswordProtectedZipFileNotExist:
                    return 8;

                case ErrorCode.ProjectIsNotPasswordProtected:
                    return 9;

                case ErrorCode.InvalidNumberOfArguments:
                    return 10;

                case ErrorCode.InstallationFileMissing:
                    return 11;

                case ErrorCode.SchemaVersionNotFound:
                    return 12;

                // 15 sits apart from the 0 to 12 range, so 13 and 14 never come out of this
                // method.
                default:
                    return 15;
            }
        }
    }
}
