/*
 * Event data carrying a single integer update result, set once at construction.
 */
using System;

namespace lanleLor.Ip.IPRS30.Interfaces
{
    public class UpdateEventArgs : EventArgs
    {
        public int Result { get; private set; }

        public UpdateEventArgs(int result)
        {
            Result = result;
        }
    }
}
