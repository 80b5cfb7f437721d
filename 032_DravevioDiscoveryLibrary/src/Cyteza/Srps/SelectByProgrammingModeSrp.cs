/*
 * Builds or reads the header-only SRP that selects devices in programming mode, marked as
 * mandatory.
 */
namespace Dravevio.DiscoveryLibrary.Cyteza.Srps
{
    public class SelectByProgrammingModeSrp : SrpBlock
    {
        public SelectByProgrammingModeSrp(byte[] frame, int offset) : base(frame, offset)
        {
        }

        public SelectByProgrammingModeSrp() : base(2, TypeCode.SelectByProgrammingMode, true)
        {
        }
    }
}
