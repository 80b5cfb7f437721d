namespace Cyteza.Ets.Common.Types.Enumerations
{
    /// <summary>
    /// Address space of a memory resource that a load control reads or writes.
    /// </summary>
    public enum LdCtrlMemAddrSpace
    {
        StandardMemory,
        UserMemory,
        LCSlaveMemory,
        LCFilterMemory
    }
}
