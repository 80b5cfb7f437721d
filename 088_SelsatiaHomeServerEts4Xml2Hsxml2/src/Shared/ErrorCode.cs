/*
 * Result codes, as returned by the converter's run method.
 */
namespace Selsatia.HomeServer.Ets4Xml2Hsxml2.Shared {
    public enum ErrorCode {
        /// <summary>
        /// Ok comes first, so its value is zero, which is also the enum's default value.
        /// </summary>
        Ok,
        ProjectFileDoesNotExist,
        ResultFileCannotBeCreated,
        GroupAddressOutOfRange,
        ProjectFolderContainsNoProjectFile,
        NotExactlyOneProjectNodeInXml,
        PasswordIncorrect,
        Unexpected,
        ProjectWithSpecifiedIdNotExist,
        PasswordProtectedZipFileNotExist,
        ProjectIsNotPasswordProtected,
        InvalidNumberOfArguments,
        InstallationFileMissing,
        SchemaVersionNotFound,
        /// <summary>
        /// These aliases reuse earlier values, so ToString may print either name for them.
        /// </summary>
        Success = Ok,
        UnknownError = Unexpected,
        ArgumentCountInvalid = InvalidNumberOfArguments
    }
}
