/*
 * Whether an address is present or not present.
 */
namespace lanleLor.Ip
{
    public enum AddressState
    {
        Present,
        NotPresent,
        IsValid = Present,
        IsNew = NotPresent
    }
}
