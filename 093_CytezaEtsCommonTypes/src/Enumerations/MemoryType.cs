namespace Cyteza.Ets.Common.Types.Enumerations
{
    /// <summary>
    /// Kind of memory an absolute segment of an application program lies in.
    /// </summary>
    public enum MemoryType
    {
        Ram,
        Eeprom,
        Flash
    }
}
