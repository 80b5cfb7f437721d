using System.Runtime.CompilerServices;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

// The Burn engine's managed host creates the bootstrapper application this attribute names.
[assembly: BootstrapperApplication(typeof(Cyteza.Ets5.Setup.Ets5Setup))]

// 035's setup uses the HRESULT check built here.
[assembly: InternalsVisibleTo("Cyteza.Ets.Setup")]
