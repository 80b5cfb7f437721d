/*
 * Reports whether an object is anonymous and, through a separate flag, whether it is named.
 */
namespace Cyteza.Kim.OWL2Reasoner
{
    public interface IIsAnonymous
    {
        bool IsAnonymous { get; }
        bool IsNamed { get; }
    }
}
