/// <summary>
/// Empty public class with no fields, properties or methods of its own.
/// </summary>
public class PlaceholderModel
{
}
