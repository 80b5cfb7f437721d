/*
 * Collects the error code strings for a failed or refused action as public constants, so callers
 * share one spelling instead of repeating literals. Nothing here holds state or logic. Because
 * each is const, its value is copied into every assembly that uses it at compile time, so changing
 * a value means rebuilding those callers as well.
 */
using System;

namespace SollaRex.Common.Constants
{
    /// <summary>
    /// Contains all error codes that can be returned by a Action
    /// https://developers.google.com/actions/smarthome/reference/errors-exceptions#error_code_reference
    /// </summary>
    public class Errors
    {
        /// <summary>
        /// Entries from here to ValueOutOfRange run in alphabetical order; the challenge codes,
        /// userCancelled and deviceOffline follow outside that order, so scan the whole list before
        /// adding a code to avoid a duplicate.
        /// </summary>
        public const string ActionNotAvailable = "actionNotAvailable";
        public const string AlreadyAtMax = "alreadyAtMax";
        public const string AlreadyAtMin = "alreadyAtMin";
        public const string AlreadyDocked = "alreadyDocked";
        public const string AlreadyInState = "alreadyInState";
        public const string AlreadyOff = "alreadyOff";
        public const string AlreadyOn = "alreadyOn";
        public const string AlreadyPaused = "alreadyPaused";
        public const string AlreadyStarted = "alreadyStarted";
        public const string AppLaunchFailed = "appLaunchFailed";
        public const string AuthFailure = "authFailure";
        public const string BinFull = "binFull";
        public const string CommandInsertFailed = "commandInsertFailed";
        /// <summary>
        /// DegreesOutOfRange and ValueOutOfRange are separate codes with distinct values.
        /// </summary>
        public const string DegreesOutOfRange = "degreesOutOfRange";
        public const string DeviceNotFound = "deviceNotFound";
        public const string DeviceNotReady = "deviceNotReady";
        public const string DeviceStuck = "deviceStuck";
        public const string DeviceTampered = "deviceTampered";
        public const string DirectResponseOnlyUnreachable = "directResponseOnlyUnreachable";
        public const string EmergencyHeatOn = "emergencyHeatOn";
        public const string FunctionNotSupported = "functionNotSupported";
        public const string HardError = "hardError";
        public const string InAutoMode = "inAutoMode";
        public const string InAwayMode = "inAwayMode";
        public const string InDryMode = "inDryMode";
        public const string InEcoMode = "inEcoMode";
        public const string InFanOnlyMode = "inFanOnlyMode";
        public const string InHeatOrCool = "inHeatOrCool";
        public const string InHumidifierMode = "inHumidifierMode";
        public const string InOffMode = "inOffMode";
        public const string InPurifierMode = "inPurifierMode";
        public const string InSleepMode = "inSleepMode";
        public const string LockedToRange = "lockedToRange";
        public const string LowBattery = "lowBattery";
        public const string MaxSpeedReached = "maxSpeedReached";
        public const string MinSpeedReached = "minSpeedReached";
        public const string NeedsPads = "needsPads";
        public const string NeedsSoftwareUpdate = "needsSoftwareUpdate";
        public const string NeedsWater = "needsWater";
        public const string NoAvailableApp = "noAvailableApp";
        public const string NotSupported = "notSupported";
        public const string ObstructionDetected = "obstructionDetected";
        /// <summary>
        /// Offline and DeviceOffline further down hold different strings, offline and
        /// deviceOffline, so choose by the exact value the receiver expects rather than by the
        /// name.
        /// </summary>
        public const string Offline = "offline";
        public const string RangeTooClose = "rangeTooClose";
        public const string SafetyShutOff = "safetyShutOff";
        public const string TargetAlreadyReached = "targetAlreadyReached";
        /// <summary>
        /// TransientError and HardError are plain strings like the rest; nothing in this class
        /// marks which codes may be retried.
        /// </summary>
        public const string TransientError = "transientError";
        public const string TurnedOff = "turnedOff";
        public const string ValueOutOfRange = "valueOutOfRange";
        public const string ChallengeNeeded = "challengeNeeded";
        public const string ChallengeFailedNotSetup = "challengeFailedNotSetup";
        public const string ChallengeFailedPinNeeded = "challengeFailedPinNeeded";
        public const string UserCancelled = "userCancelled";
        /// <summary>
        /// DeviceOffline is the last entry; new codes can be appended after it without disturbing
        /// existing values, since each constant stands on its own.
        /// </summary>
        public const string DeviceOffline = "deviceOffline";
    }
}
