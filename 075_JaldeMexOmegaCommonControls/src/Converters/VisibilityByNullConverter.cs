/*
 * A value shows the element; null collapses it (the name other views use).
 */
namespace JaldeMex.Omega.Common.Controls.Converters
{
    public class VisibilityByNullConverter : NullToVisibilityConverter
    {
    }
}
