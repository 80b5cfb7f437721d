namespace Velvalin.Utils { internal static class TmpU {} }
