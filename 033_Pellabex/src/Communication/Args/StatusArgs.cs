/*
 * Reads the common header, then IsOn from byte 5, where any nonzero value means true.
 */
using System;

namespace Pellabex.Communication.Args
{
    public class StatusArgs : BaseEventArgs
    {
        public bool IsOn;

        public StatusArgs(byte[] rawData) : base(rawData)
        {
            IsOn = Convert.ToBoolean(rawData[5]);
        }
    }
}
