// The diagnostics tests reach the gateway helper's state decoding (internal to this assembly).
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Diagnostics.Tests")]
