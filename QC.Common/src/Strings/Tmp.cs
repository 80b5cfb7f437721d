namespace QC.Common.Strings { internal static class Tmp {} }
