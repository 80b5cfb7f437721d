/*
 * A group configuration that adds nothing to the base; all decoding of the configuration byte
 * happens there.
 */
namespace DRAVEVIO.DALI.Configuration
{
    using DRAVEVIO.DALI.Communication;

    public class GroupConfiguration : ConfigurationBase
    {
        public GroupConfiguration(byte channel, byte itemIndex, byte configurationByte)
            : base(channel, itemIndex, configurationByte)
        {
            
        }
    }
}
