using System.Runtime.CompilerServices;

// The shell builds the communication controller through CommunicationControllerService.
[assembly: InternalsVisibleTo("lanleLor.GUI")]
