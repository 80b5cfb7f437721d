/*
 * The same negation as InverseBooleanConverter, under the name other views use.
 */
namespace JaldeMex.Omega.Common.Controls.Converters
{
    public class InvertBooleanConverter : InverseBooleanConverter
    {
    }
}
