/*
 * Declares an item whose priority is updated from change samples and which exposes its value.
 */
namespace lanleLor.CommunicationModel.Interfaces
{
    internal interface IDynamicPriorityItem<T>
    {
        void Sample(bool isChanged);
        int Priority { get; }
        T Value { get; }
    }
}
