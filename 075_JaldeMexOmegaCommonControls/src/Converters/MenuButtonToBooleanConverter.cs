/*
 * True when the selected menu entry equals the parameter; back, true selects that entry.
 */
namespace JaldeMex.Omega.Common.Controls.Converters
{
    public class MenuButtonToBooleanConverter : EnumMatchToBooleanConverter
    {
    }
}
