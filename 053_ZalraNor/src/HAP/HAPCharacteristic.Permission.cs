namespace ZalraNor.HAP;

public partial class HAPCharacteristic
{
    /// <summary>The permission codes listed in a characteristic's "perms".</summary>
    public static class Permission
    {
        public const string PairedRead = "pr";
        public const string PairedWrite = "pw";
        public const string Events = "ev";
    }
}
