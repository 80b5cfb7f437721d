/*
 * Property attribute holding one property name; AllowMultiple lets a single property carry
 * several.
 */
namespace Lorvinor.Recorder.RecorderUI.ViewModel;

[AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
internal class DependsOnAttribute : Attribute
{
    public DependsOnAttribute(string propertyName)
    {
        PropertyName = propertyName;
    }
    public string PropertyName { get; }
}
