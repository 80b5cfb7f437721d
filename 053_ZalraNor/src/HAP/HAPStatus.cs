using ZalraNor.Driver.Enums;

namespace ZalraNor.HAP;

/// <summary>The status numbers of a characteristic entry ("status").</summary>
public static class HAPStatus
{
    public const int Success = (int)HAPStatusCodes.Success;
    public const int ResourceDoesNotExist = (int)HAPStatusCodes.DoesNotExists;
}
