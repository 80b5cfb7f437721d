/*
 * Numeric ids of the binary blocks, running from 0x01 to 0x05.
 */
namespace Pellabex.Communication
{
    public enum BinaryBlockId
    {
        GenericDescriptionOfTheDevice = 0x01,
        GenericDescriptionOfTheApplication = 0x02,
        StatisticalInformation = 0x03,
        ErrorMemory = 0x04,
        ParameterValues = 0x05
    }
}
