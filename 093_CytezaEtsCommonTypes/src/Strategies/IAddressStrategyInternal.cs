namespace Cyteza.Ets.Common.Types.Strategies
{
    /// <summary>
    /// Bookkeeping of an address strategy: which addresses are still free.
    /// </summary>
    public interface IAddressStrategyInternal
    {
        bool IsAddressFree(ushort address);

        void SetAddressAsUsed(ushort address);
    }
}
