/*
 * Holds the settings shared by slave and group configurations. Channel, item index and four flags
 * are decoded once from a configuration byte in the constructor; name, colour data and the
 * scheduling flags are set by callers afterwards.
 */
namespace DRAVEVIO.DALI.Configuration
{
    using System;

    using DRAVEVIO.DALI.Model;

    public abstract class ConfigurationBase
    {
        internal bool IsConfigurationInitialized { get; set; }

        public byte Channel { get; protected set; }

        public byte Index { get; protected set; }

        public AdditionalFunction AdditionalFunction { get; protected set; }

        public bool BasisBrightnessEnabled { get; protected set; }

        public bool ForceLockEnabled { get; protected set; }

        public bool BurnInEnabled { get; protected set; }

        public string Name { get; set; }

        public ColorConfig ColorConfig { get; set; }

        public bool NameReadIsScheduled { get; set; }

        public bool IsEnabled { get; set; }

        public bool ColorControlEnabledInEts { get; set; }

        public bool ColorControlCapableDetectedInRuntime { get; set; }

        protected ConfigurationBase(byte channel, byte itemIndex, byte configurationByte)
        {
            Channel = channel;
            Index = itemIndex;
            // Bits 0–3 give the additional function, bits 4–6 give one flag each, and bit 7 is not
            // read. Example: 0x53 (0101 0011) gives function value 3, basis brightness on, force
            // lock off and burn-in on.
            var additionalFunctionMask = (byte)(configurationByte & 0b00001111);
            BasisBrightnessEnabled = ((configurationByte & 0b00010000) == 0b00010000);
            ForceLockEnabled = ((configurationByte & 0b00100000) == 0b00100000);
            BurnInEnabled = ((configurationByte & 0b01000000) == 0b01000000);
            AdditionalFunction = (AdditionalFunction)additionalFunctionMask;
        }
    }
}
