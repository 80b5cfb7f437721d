/*
 * Off is 0, On is 1 and NotAvailable is 255 (byte.MaxValue).
 */
namespace lanleLor.Ip.Devices
{
    public enum ProgrammingMode
    {
        Off, On, NotAvailable = byte.MaxValue
    }
}
