/*
 * Translates enumeration values between the SDK's Common.Types enumerations and the legacy Etec
 * enumerations, with one static switch per value kind and direction. A value with no counterpart
 * hits Debug.Assert, which fires only in debug builds, and then gets a fixed fallback, so release
 * builds return a value instead of throwing. ConvertDeagleToEts3 serves legacy readers and
 * ConvertEts3ToDeagle writes legacy values back. Only priority and completion status are converted
 * in both directions.
 */
using System.Reflection.Emit;
using System.Diagnostics;

using System.Windows.Forms;

using Cyteza.Ets.Sdk.ObjectModel;
using Cyteza.Ets.Sdk.Project;
using Cyteza.Ets.Sdk.Product;
using Cyteza.Ets.Common.Types;
using Cyteza.Ets.Common.Types.Enumerations;

using msclr.interop;

using log4net;

// ETS 3/4 conversion utilities

internal class ConvertDeagleToEts3
{
    static log4net.ILog s_log = log4net.LogManager.GetLogger("ConvertDeagleToEts3");

    /// <summary>
    /// The legacy codes step by ten (0, 10, 20, 30, 40); an unlisted SDK value falls back to
    /// ERS_NOT_REGISTERED after the assert.
    /// </summary>
    public static EtecRegistrationStatus ConvertRegistrationStatus(Cyteza.Ets.Common.Types.Enumerations.RegistrationStatus deagleValue)
    {
        switch(deagleValue)
        {
        case Cyteza.Ets.Common.Types.Enumerations.RegistrationStatus.NotRegistered:
            return EtecRegistrationStatus.ERS_NOT_REGISTERED;
        case Cyteza.Ets.Common.Types.Enumerations.RegistrationStatus.NotUploaded:
            return EtecRegistrationStatus.ERS_NOT_UPLOADED;
        case Cyteza.Ets.Common.Types.Enumerations.RegistrationStatus.RegisteredOwnProduct:
            return EtecRegistrationStatus.ERS_REGISTERED_TO_OWN;
        case Cyteza.Ets.Common.Types.Enumerations.RegistrationStatus.RegisteredExternProduct:
            return EtecRegistrationStatus.ERS_REGISTERED_TO_OTHER;
        case Cyteza.Ets.Common.Types.Enumerations.RegistrationStatus.Withdrawn:
            return EtecRegistrationStatus.ERS_WITHDRAWN;
        default:
            System.Diagnostics.Debug.Assert(false);
            break;
        }

        return EtecRegistrationStatus.ERS_NOT_REGISTERED;
    }

    public static EtecTransmissionPriority ConvertTransmissionPriority(Cyteza.Ets.Common.Types.Enumerations.Priority deagleValue)
    {
        switch(deagleValue)
        {
        case Cyteza.Ets.Common.Types.Enumerations.Priority.High:
            return EtecTransmissionPriority.ETXP_HIGH;
        case Cyteza.Ets.Common.Types.Enumerations.Priority.Normal:
            return EtecTransmissionPriority.ETXP_NORMAL;
        case Cyteza.Ets.Common.Types.Enumerations.Priority.Low:
            return EtecTransmissionPriority.ETXP_LOW;
        default:
            System.Diagnostics.Debug.Assert(false);
            break;
        }

        // This direction never produces ETXP_SYSTEM, and an unlisted SDK priority becomes
        // ETXP_LOW.
        return EtecTransmissionPriority.ETXP_LOW;
    }

    /// <summary>
    /// Returns a legacy integer size code rather than an enum. OneBit through FourByte map to 0
    /// through 10 in order, but larger sizes are not ordered, for example SixByte gives 11 while
    /// FiveByte gives 15, so callers must not compare codes to rank sizes. Unknown gives -1.
    /// </summary>
    public static int ConvertObjectSize(Cyteza.Ets.Common.Types.Enumerations.ObjectSize deagleValue)
    {
        switch(deagleValue)
        {
        case Cyteza.Ets.Common.Types.Enumerations.ObjectSize.OneBit:
            return 0;

        case Cyteza.Ets.Common.Types.Enumerations.ObjectSize.TwoBit:
            return 1;

        case Cyteza.Ets.Common.Types.Enumerations.ObjectSize.ThreeBit:
            return 2;

        case Cyteza.Ets.Common.Types.Enumerations.ObjectSize.FourBit:
            return 3;

        case Cyteza.Ets.Common.Types.Enumerations.ObjectSize.FiveBit:
            return 4;

        case Cyteza.Ets.Common.Types.Enumerations.ObjectSize.SixBit:
            return 5;

        case Cyteza.Ets.Common.Types.Enumerations.ObjectSize.SevenBit:
            return 6;

        case Cyteza.Ets.Common.Types.Enumerations.ObjectSize.OneByte:
            return 7;

        case Cyteza.Ets.Common.Types.Enumerations.ObjectSize.TwoByte:
            return 8;

        case Cyteza.Ets.Common.Types.Enumerations.ObjectSize.ThreeByte:
            return 9;

        case Cyteza.Ets.Common.Types.Enumerations.ObjectSize.FourByte:
            return 10;

        case Cyteza.Ets.Common.Types.Enumerations.ObjectSize.FiveByte:
            return 15;

        case Cyteza.Ets.Common.Types.Enumerations.ObjectSize.SixByte:
            return 11;

        case Cyteza.Ets.Common.Types.Enumerations.ObjectSize.SevenByte:
            return 16;

        case Cyteza.Ets.Common.Types.Enumerations.ObjectSize.EightByte:
            return 12;

        case Cyteza.Ets.Common.Types.Enumerations.ObjectSize.NineByte:
            return 17;

        case Cyteza.Ets.Common.Types.Enumerations.ObjectSize.TenByte:
            return 13;

        case Cyteza.Ets.Common.Types.Enumerations.ObjectSize.ElevenByte:
            return 18;

        case Cyteza.Ets.Common.Types.Enumerations.ObjectSize.Unknown:
            return -1;

        case Cyteza.Ets.Common.Types.Enumerations.ObjectSize.FourteenByte:
            return 14;

        case Cyteza.Ets.Common.Types.Enumerations.ObjectSize.TwelveByte:
            return 15;
        default:
            System.Diagnostics.Debug.Assert(false);
            break;
        }

        // Reached only for values outside the enum, and the result is the same 0 that OneBit
        // returns.
        return 0;
    }

    /// <summary>
    /// An overload chosen by its Access parameter type; it yields a parameter access right, not a
    /// completion status.
    /// </summary>
    public static EtecParameterAccessRight ConvertCompletionStatus(Cyteza.Ets.Common.Types.Enumerations.Access deagleValue)
    {
        switch(deagleValue)
        {
        // None leaves the switch without asserting and returns EPD_NOT_SET, the same result as an
        // unlisted value.
        case Cyteza.Ets.Common.Types.Enumerations.Access.None:
            break;
        case Cyteza.Ets.Common.Types.Enumerations.Access.ReadOnly:
            return EtecParameterAccessRight.EPD_READ_ONLY;
        case Cyteza.Ets.Common.Types.Enumerations.Access.ReadWrite:
            return EtecParameterAccessRight.EPD_READ_WRITE;
        default:
            System.Diagnostics.Debug.Assert(false);
            break;
        }

        return EtecParameterAccessRight.EPD_NOT_SET;
    }

    public static EtecCompletionStatus ConvertCompletionStatus(Cyteza.Ets.Common.Types.Enumerations.CompletionStatus deagleValue)
    {
        switch(deagleValue)
        {
        // Unknown becomes ECS_NOT_SET without asserting; since ConvertEts3ToDeagle maps
        // ECS_NOT_SET back to Unknown, all six statuses survive a round trip.
        case Cyteza.Ets.Common.Types.Enumerations.CompletionStatus.Unknown:
            break;
        case Cyteza.Ets.Common.Types.Enumerations.CompletionStatus.Valid:
            return EtecCompletionStatus.ECS_VALID;
        case Cyteza.Ets.Common.Types.Enumerations.CompletionStatus.Incomplete:
            return EtecCompletionStatus.ECS_INCOMPLETE;
        case Cyteza.Ets.Common.Types.Enumerations.CompletionStatus.Undefined:
            return EtecCompletionStatus.ECS_UNDEFINED;
        case Cyteza.Ets.Common.Types.Enumerations.CompletionStatus.Inconsistent:
            return EtecCompletionStatus.ECS_INCONSISTENT;
        case Cyteza.Ets.Common.Types.Enumerations.CompletionStatus.Disabled:
            return EtecCompletionStatus.ECS_DISABLED;
        default:
            System.Diagnostics.Debug.Assert(false);
            break;
        }

        return EtecCompletionStatus.ECS_NOT_SET;
    }
};


internal class ConvertEts3ToDeagle
{
static log4net.ILog s_log = log4net.LogManager.GetLogger("ConvertEts3ToDeagle");

    /// <summary>
    /// ETXP_SYSTEM has no SDK counterpart, so it is logged as an error and stored as Normal. A
    /// plugin that sets System and reads the value back through ConvertDeagleToEts3 therefore sees
    /// ETXP_NORMAL.
    /// </summary>
    public static Cyteza.Ets.Common.Types.Enumerations.Priority ConvertTransmissionPriority(EtecTransmissionPriority domValue)
    {
        switch(domValue)
        {
        case EtecTransmissionPriority.ETXP_SYSTEM:
            s_log.Error("Cannot set priority to System; this is not supported by ETS4");
            return Cyteza.Ets.Common.Types.Enumerations.Priority.Normal;

        case EtecTransmissionPriority.ETXP_HIGH:
            return Cyteza.Ets.Common.Types.Enumerations.Priority.High;

        case EtecTransmissionPriority.ETXP_NORMAL:
            return Cyteza.Ets.Common.Types.Enumerations.Priority.Normal;

        case EtecTransmissionPriority.ETXP_LOW:
            return Cyteza.Ets.Common.Types.Enumerations.Priority.Low;
        default:
            System.Diagnostics.Debug.Assert(false);
            break;
        }

        return Cyteza.Ets.Common.Types.Enumerations.Priority.Low;
    }

    /// <summary>
    /// Exact inverse of the SDK-to-legacy completion mapping, with ECS_NOT_SET paired with Unknown.
    /// </summary>
    public static Cyteza.Ets.Common.Types.Enumerations.CompletionStatus ConvertCompletionStatus(EtecCompletionStatus domValue)
    {
        switch(domValue)
        {
        case EtecCompletionStatus.ECS_NOT_SET:
            return Cyteza.Ets.Common.Types.Enumerations.CompletionStatus.Unknown;
        case EtecCompletionStatus.ECS_VALID:
            return Cyteza.Ets.Common.Types.Enumerations.CompletionStatus.Valid;
        case EtecCompletionStatus.ECS_INCOMPLETE:
            return Cyteza.Ets.Common.Types.Enumerations.CompletionStatus.Incomplete;
        case EtecCompletionStatus.ECS_UNDEFINED:
            return Cyteza.Ets.Common.Types.Enumerations.CompletionStatus.Undefined;
        case EtecCompletionStatus.ECS_INCONSISTENT:
            return Cyteza.Ets.Common.Types.Enumerations.CompletionStatus.Inconsistent;
        case EtecCompletionStatus.ECS_DISABLED:
            return Cyteza.Ets.Common.Types.Enumerations.CompletionStatus.Disabled;
        default:
            System.Diagnostics.Debug.Assert(false);
            break;
        }
        
        // Reached only for values outside the legacy enum, after the debug assert.
        return Cyteza.Ets.Common.Types.Enumerations.CompletionStatus.Unknown;
    }
};
