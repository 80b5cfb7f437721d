/*
 * Lists engineering tool versions by major number, with None as 0.
 */
using Microsoft.Win32;

namespace JaldeMex.Omega.Ets
{
    public enum EtsVersionEnum
    {
        None = 0,
        ETS5 = 5,
        ETS6 = 6,
    }
}
