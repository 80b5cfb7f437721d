namespace Velvalin.InputFiles { internal static class TmpI {} }
