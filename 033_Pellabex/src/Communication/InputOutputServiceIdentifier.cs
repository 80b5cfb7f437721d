namespace Pellabex.Communication
{
    /// <summary>
    /// Possible services for input/output object. BSG B Table 157
    /// </summary>
    public enum InputOutputServiceIdentifier
    {
        ReadOC = 0x01,
        WriteOC = 0x81,
        ReadConnections = 0x02,
        AssignConnections = 0x82,
        DeleteConnections = 0x83,
        InsertConnections = 0x84,
        ReadFL = 0x05,
        WriteFl = 0x85,
        SimulateWriteOC = 0x86,
        SimulateWriteFL = 0x87,
    }
}
