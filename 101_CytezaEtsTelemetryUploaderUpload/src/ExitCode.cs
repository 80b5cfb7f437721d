namespace Cyteza.Ets.Telemetry.Uploader.UploaderProcess
{
    /// <summary>
    ///     The exit codes of the uploader process; 0 is success.
    /// </summary>
    public enum ExitCode
    {
        Success = 0,
        ArgumentException = 1,
        DirectoryNotFound = 2,
        NetworkUnusable = 3,
        UploadErrors = 4,
        HttpException = 5,
        SecurityException = 6,
        UnauthorizedAccessException = 7,
        UnknownError = 8
    }
}
