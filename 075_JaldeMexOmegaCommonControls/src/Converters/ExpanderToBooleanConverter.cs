/*
 * Opens the expander whose name (the parameter) is the selected one; opening it selects it.
 */
namespace JaldeMex.Omega.Common.Controls.Converters
{
    public class ExpanderToBooleanConverter : EnumMatchToBooleanConverter
    {
    }
}
