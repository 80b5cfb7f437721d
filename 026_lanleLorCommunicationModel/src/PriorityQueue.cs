/*
 * Declares a priority formula and the contract for a priority queue keyed by comparable keys,
 * where Sample reports whether a key's value changed and Enqueue gives each element an importance.
 */
using System;
using System.Collections.Generic;

using lanleLor.CommunicationModel.Interfaces;

namespace lanleLor.CommunicationModel
{
    internal static class PriorityFunction
    {
        internal static int Calculate(int importance, long averageChangePeriod, long time)
        {
            // Computes importance * (time + 1) and casts it to int; importance 2 at time 5 gives
            // 12.
            return (int)(importance * time + importance);
        }
    }

    public interface IDynamicPriorityQueue<in TK, T>
        where TK : IComparable
    {
        int Count { get; }
        IEnumerable<T> Operations { get; }
        void Sample(TK key, bool isChanged);
        void Enqueue(TK key, T element, int importance);
        T Peek();
        void Remove(TK key);
        void Clear();
    }
}
