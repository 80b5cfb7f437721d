/*
 * Adds only immutable and mutable copy methods to the combined cabinet and immutable-equipment
 * contracts.
 */
namespace En5009062.Core
{
    public interface IImmutableCabinet : ICabinet,
                                         IImmutableEquipment
    {
        IImmutableCabinet CopyToIImmutableCabinet();

        IMutableCabinet CopyToIMutableCabinet();
    }
}
