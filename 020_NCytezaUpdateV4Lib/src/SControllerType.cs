/*
 * Internal enum listing three controller types.
 */
namespace NCytezaUpdateV4Lib
{
    internal enum SControllerType
    {
        Tm4c,
        ATxmega256D3,
        ATxmega128D4
    }
}
