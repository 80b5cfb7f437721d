/*
 * Numbers threshold value types from one to twelve; WindDpt9005 is 12 though declared sixth, so
 * value order differs from declaration order.
 */
namespace Extension.NGFC.Model
{
    public enum ThresholdType
    {
        PercentDpt5001 = 1,
        MeterPulsesDpt5010 = 2,
        MeterPulsesDpt7001 = 3,
        TemperatureDpt9001 = 4,
        LuxDpt9004 = 5,
        WindDpt9005 = 12,
        MADpt9021 = 6,
        ADpt14019 = 7,
        WDpt14056 = 8,
        KWDpt9024 = 9,
        WhDpt13010 = 10,
        KWhDpt13013 = 11
    }
}
