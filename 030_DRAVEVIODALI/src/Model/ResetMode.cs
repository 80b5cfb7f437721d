/*
 * Selects which DALI command a reset sends: plain reset, reset plus clearing the short address,
 * saving persistent variables, or starting identification or a function test.
 */
namespace DRAVEVIO.DALI.Model
{
    public enum ResetMode : int 
    {
        SendDaliCommandReset = 0,

        SendDaliCommandResetAndClearShortAddress = 1,

        SendDaliCommandSavePersistentVariables = 2,

        SendDaliCommandStartIdentification = 3,

        SendDaliCommandStartFunctionTest = 4
    }
}
