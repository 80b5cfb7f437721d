/*
 * Contract with a single parameterless ReleaseEvents method to implement.
 */
namespace JaldeMex.Omega.Common.Toolkit
{
    public interface IReleaseEvents
    {
        void ReleaseEvents();
    }
}
