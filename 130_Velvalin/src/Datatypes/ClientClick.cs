/*
 * Declares an empty internal class that has no members and no serialization attributes.
 */
namespace Velvalin.Datatypes
{
    class ClientClick
    {
    }
}
