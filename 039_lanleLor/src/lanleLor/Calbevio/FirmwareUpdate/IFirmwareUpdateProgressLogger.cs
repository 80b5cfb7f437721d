/*
 * Progress sink that the update states write into, implemented by FirmwareUpdater. The elapsed and
 * remaining times are read-only here because they are derived when Progress is set.
 */
using System;

namespace lanleLor.Calbevio.FirmwareUpdate
{
    public interface IFirmwareUpdateProgressLogger
    {
        double Progress { get; set; }
        string ProgressRendered { get; set; }

        TimeSpan ElapsedTime { get; }
        TimeSpan EstimatedRemainingTime { get; }

        string CurrentAction { get; set; }

        string CurrentState { get; set; }

        void Reset();
    }
}
