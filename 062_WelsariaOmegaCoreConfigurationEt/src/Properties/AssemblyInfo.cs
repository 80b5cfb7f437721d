using System.Runtime.CompilerServices;

// The add-in (058) creates the services on the open project.
[assembly: InternalsVisibleTo("Omega.Core.Configuration.Ets.App")]
