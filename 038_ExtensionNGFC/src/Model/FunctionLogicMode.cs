/*
 * Numbers logic functions from one and keeps zero for None, unlike LogicType.
 */
namespace Extension.NGFC.Model
{
    public enum FunctionLogicMode
    {
        None = 0,
        And = 1,
        Or = 2,
        ExclusiveOr = 3,
        Gate = 4,
        Threshold = 5,
        Bit1Inverter = 6
    }
}
