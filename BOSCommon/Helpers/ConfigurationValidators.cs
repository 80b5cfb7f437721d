namespace BOSCommon.Helpers
{
    /// <summary>Rules for the names of nodes.</summary>
    public static class ConfigurationValidators
    {
        /// <summary>Characters a node name may not hold: '\' and '/' separate node paths, the others no file name may hold.</summary>
        public static readonly char[] IllegalChars = Path.GetInvalidFileNameChars().Concat(new[] { '\\', '/', ':', '*', '?', '"', '<', '>', '|' }).Distinct().ToArray();

        /// <summary>True when the name holds a character a node name may not hold.</summary>
        public static bool CheckIfObjectContainsIllegalChars(string name) => name != null && name.IndexOfAny(IllegalChars) >= 0;
    }
}
