/*
 * Serial parity and stop-bit combinations with fixed values from 0 to 3.
 */
namespace JaldeMex.Omega.Services.Controllers
{
    /// <summary>
    /// Indicates the Modbus parity (None1StopBit/Odd/Even/None2StopBits).
    /// </summary>
    public enum ModbusParity
    {
        None1StopBit = 0,
        Odd = 1,
        Even = 2,
        None2StopBits = 3
    }
}
