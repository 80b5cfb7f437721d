/*
 * Status codes of a command interface, from idle and busy to success and several kinds of
 * rejection, each fixed to a numeric value.
 */
namespace lanleLor.Communication.Operations
{
    public enum ReturnCode
    {
        CommandInterfaceIdle = 0x00,
        CommandInterfaceBusy = 0x01,
        CommandSuccessfullyExecuted = 0x02,
        CommandUnknown = 0x03,
        CommandBlockedByInternalCondition = 0x04,
        CommandParameterError = 0x05,
        CommandSizeError = 0x06
    }
}
