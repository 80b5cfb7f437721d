/*
 * Progress values the states write: percent done, rendered text, and action and state strings.
 * Elapsed and remaining time are read-only here and derived by the implementer.
 */
using System;

namespace Extension.Calbevio.FirmwareUpdate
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
