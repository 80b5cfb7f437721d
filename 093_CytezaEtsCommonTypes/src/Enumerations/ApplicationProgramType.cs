namespace Cyteza.Ets.Common.Types.Enumerations
{
    /// <summary>
    /// Kind of application program.
    /// </summary>
    public enum ApplicationProgramType
    {
        ApplicationProgram,
        PeiProgram
    }
}
