/*
 * Wraps an LdCtrlDelay element holding a wait time in whole milliseconds as a ushort, so at most
 * 65535 ms.
 */
namespace Cyteza.Ets.Sdk.LoadControls
{
    using System;

    using Cyteza.Ets.Xml.ObjectModel;

    public sealed class Delay : LoadControl
    {
        internal Delay(object xmlObjectModelLoadControl) : base((Element)xmlObjectModelLoadControl)
        {
        }

        public Delay(ushort milliSeconds) : base(new LdCtrlDelay())
        {
            TypedXmlLoadControl.MilliSeconds = milliSeconds;
        }

        public Delay(TimeSpan time) : base(new LdCtrlDelay())
        {
            // Rejects spans longer than ushort.MaxValue milliseconds, e.g. 65535 ms passes and
            // 65536 ms throws.
            if (time.TotalMilliseconds > ushort.MaxValue)
            {
                throw new ArgumentOutOfRangeException("time");
            }

            // The cast truncates fractions, so 1.9 ms is stored as 1.
            TypedXmlLoadControl.MilliSeconds = (ushort)time.TotalMilliseconds;
        }

        public ushort MilliSeconds
        {
            get
            {
                return TypedXmlLoadControl.MilliSeconds;
            }
        }

        private LdCtrlDelay TypedXmlLoadControl
        {
            get
            {
                return (LdCtrlDelay)XmlObjectModelLoadControl;
            }
        }
    }
}
