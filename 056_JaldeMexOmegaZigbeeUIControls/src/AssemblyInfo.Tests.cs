// The diagnostics tests reach the device list's and logs' parsing helpers (internal to this assembly).
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Diagnostics.Tests")]
