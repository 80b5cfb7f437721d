using System;

namespace DRAVEVIO.DALI.Model
{
    /// <summary>
    /// Each device type is its own bit, so types combine; for example, LedModules | Switching gives
    /// 32 + 64 = 96.
    /// </summary>
    [Flags]
    public enum SlaveDeviceType
    {
        FluorescentLamp = 1,

        EmergencyConverter = 2,

        HighVoltageDischarge = 4,

        LowVoltageHalogen = 8,

        DcVoltageConverter = 16,

        LedModules = 32,

        Switching = 64,

        ColourControl = 128,

        Sequencer = 256
    }
}
