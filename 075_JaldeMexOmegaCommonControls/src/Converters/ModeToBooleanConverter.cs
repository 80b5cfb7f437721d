/*
 * True when the mode equals the parameter; back, true selects the parameter's mode.
 */
namespace JaldeMex.Omega.Common.Controls.Converters
{
    public class ModeToBooleanConverter : EnumMatchToBooleanConverter
    {
    }
}
