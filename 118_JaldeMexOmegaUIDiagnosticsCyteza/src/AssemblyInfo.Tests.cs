// The diagnostics tests reach the datapoint translator (internal to this assembly).
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Diagnostics.Tests")]
