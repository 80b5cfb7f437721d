namespace BOSCommon.Helpers
{
    /// <summary>Rules for the names of nodes.</summary>
    public static class ConfigurationValidators
    {
        /// <summary>Characters a node name may not hold: '\' and '/' separate node paths, the others no file name may hold.</summary>
        public static readonly char[] IllegalChars = Path.GetInvalidFileNameChars().Concat(new[] { '\\', '/', ':', '*', '?', '"', '<', '>', '|' }).Distinct().ToArray();

        /// <summary>True when the name holds a character a node name may not hold.</summary>
        public static bool CheckIfObjectContainsIllegalChars(string name) => name != null && name.IndexOfAny(IllegalChars) >= 0;

        /// <summary>True when a subnode of the parent has the name.</summary>
        public static bool CheckIfObjectAlreadyExists(Node.Common.NodeHost parent, string name) => parent.GetNodes().Any(n => n.Name == name);

        /// <summary>The name, or the name with the lowest number appended that no subnode of the target has.</summary>
        public static string GetUniqueName(Node.Common.NodeHost target, string name)
        {
            var unique = name;
            for (var i = 1; CheckIfObjectAlreadyExists(target, unique); i++) unique = name + " " + i;
            return unique;
        }
    }
}
