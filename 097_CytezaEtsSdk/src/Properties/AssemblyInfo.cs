using System.Runtime.CompilerServices;

// The add-in side adapter (044) creates Root and AddinExecutionContext through their internal
// constructors; the tests start the SDK the same way.
[assembly: InternalsVisibleTo("Cyteza.Ets.Sdk.AddIns.AddInSideAdapters")]
[assembly: InternalsVisibleTo("EtsSdk.Tests")]
[assembly: InternalsVisibleTo("AddIns.Tests")]
// The example host of the add-ins (stubs/EtsAddInHost) is the program's host context.
[assembly: InternalsVisibleTo("EtsAddInHost")]
