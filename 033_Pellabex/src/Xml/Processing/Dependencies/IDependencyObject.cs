/*
 * Common base of operands and operators, exposing their XML node name.
 */
namespace Pellabex.Xml.Processing.Dependencies
{
    public interface IDependencyObject
    {
        string NodeName { get; }
    }
}
