/*
 * Numeric codes for request, execute, double-execute and slave on/off reads.
 */
namespace DRAVEVIO.DALI.Communication
{
    public enum CommandType : int
    {
        RequestCommand = 7,

        ExecuteCommand = 8,

        ExecuteDoubleCommand = 9,

        ReadSlavesOnOff = 6
    }
}
