/*
 * Two ways emergency converters are identified: by identification or function test.
 */
namespace DRAVEVIO.DALI.Model
{
    public enum EmergencyConverters
    {
        ByIdentification,

        ByFunctionTest
    }
}
