using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using Cyteza.Ets5.Setup;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Xunit;

namespace AddIns.Tests
{
    /// <summary>
    /// The setup's view model (034) on the bootstrapper's events: detect, then install and uninstall
    /// through its commands, against a Burn engine stand-in.
    /// </summary>
    public class SetupTests
    {
        [SkippableFact]
        public void InstallAndUninstallFollowTheEnginesEvents()
        {
            Skip.If(Type.GetType("Mono.Runtime") != null, "the setup's bootstrapper class holds its WPF window, which Mono cannot load");
            RunSetup();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void RunSetup()
        {
            var setup = new TestSetup();
            var engine = new BurnEngine(setup);
            setup.Attach(engine, LaunchAction.Install, Display.Full);
            var root = new RootViewModel(new Model(setup));
            InstallationViewModel installation = root.InstallationViewModel;

            root.Model.Detect();
            Assert.Equal(InstallationState.DetectedAbsent, installation.State);
            Assert.False(installation.InstallCommand.CanExecute(null));
            installation.EulaAcceptChecked = true;
            installation.InstallCommand.Execute(null);
            Assert.Equal(InstallationState.Applied, installation.State);
            Assert.Equal(LaunchAction.Install, engine.Planned);
            Assert.True(engine.Installed);

            var again = new RootViewModel(new Model(setup)).InstallationViewModel;
            root.Model.Detect();
            Assert.Equal(InstallationState.DetectedPresent, again.State);
            Assert.True(again.RepairCommand.CanExecute(null));
            again.UninstallCommand.Execute(null);
            Assert.Equal(LaunchAction.Uninstall, engine.Planned);
            Assert.False(engine.Installed);
        }

        private sealed class TestSetup : Ets5Setup
        {
            public TestSetup()
            {
                Dispatcher = System.Windows.Threading.Dispatcher.CurrentDispatcher;
            }

            /// <summary>What the Burn engine's host does before Run: hands over the engine and the command line.</summary>
            public void Attach(IBootstrapperEngine engine, LaunchAction action, Display display)
            {
                const BindingFlags field = BindingFlags.NonPublic | BindingFlags.Instance;
                var wrapper = (Engine)Activator.CreateInstance(typeof(Engine), field, null, new object[] { engine }, null);
                typeof(BootstrapperApplication).GetField("engine", field).SetValue(this, wrapper);
                object command = new Command();
                typeof(Command).GetField("action", field).SetValue(command, action);
                typeof(Command).GetField("display", field).SetValue(command, display);
                typeof(BootstrapperApplication).GetField("command", field).SetValue(this, command);
            }

            protected override void Run()
            {
            }
        }

        /// <summary>
        /// Stand-in for the Burn engine: one package (ETS5); detect reports whether it is installed,
        /// plan and apply run at once and change that; the engine has no variables.
        /// </summary>
        private sealed class BurnEngine : IBootstrapperEngine
        {
            private const int NotFound = unchecked((int)0x80070490);
            private readonly IBootstrapperApplication _application;

            public BurnEngine(IBootstrapperApplication application) => _application = application;

            public bool Installed { get; private set; }
            public LaunchAction Planned { get; private set; }

            public void Detect(IntPtr hwndParent)
            {
                _application.OnDetectBegin(Installed, 1);
                _application.OnDetectPackageComplete("ETS5", 0, Installed ? PackageState.Present : PackageState.Absent);
                _application.OnDetectComplete(0);
            }

            public void Plan(LaunchAction action)
            {
                Planned = action;
                _application.OnPlanBegin(1);
                RequestState state = action == LaunchAction.Uninstall ? RequestState.Absent : RequestState.Present;
                _application.OnPlanPackageBegin("ETS5", ref state);
                _application.OnPlanComplete(0);
            }

            public void Apply(IntPtr hwndParent)
            {
                _application.OnApplyBegin();
                _application.OnExecutePackageBegin("ETS5", true);
                _application.OnProgress(100, 100);
                Installed = Planned != LaunchAction.Uninstall;
                _application.OnExecutePackageComplete("ETS5", 0, ApplyRestart.None, 0);
                _application.OnApplyComplete(0, ApplyRestart.None);
            }

            public void GetPackageCount(out int pcPackages) => pcPackages = 1;
            public int GetVariableNumeric(string wzVariable, out long pllValue) { pllValue = 0; return NotFound; }
            public int GetVariableString(string wzVariable, IntPtr wzValue, ref int pcchValue) => NotFound;
            public int GetVariableVersion(string wzVariable, out long pqwValue) { pqwValue = 0; return NotFound; }
            public int FormatString(string wzIn, StringBuilder wzOut, ref int pcchOut) { wzOut.Append(wzIn); pcchOut = wzIn.Length; return 0; }
            public int EscapeString(string wzIn, StringBuilder wzOut, ref int pcchOut) { wzOut.Append(wzIn); pcchOut = wzIn.Length; return 0; }
            public void EvaluateCondition(string wzCondition, out bool pf) => pf = false;
            public void Log(LogLevel level, string wzMessage) { }
            public void SendEmbeddedError(int dwErrorCode, string wzMessage, int dwUIHint, out int pnResult) => pnResult = 0;
            public void SendEmbeddedProgress(int dwProgressPercentage, int dwOverallProgressPercentage, out int pnResult) => pnResult = 0;
            public void SetUpdate(string wzLocalSource, string wzDownloadSource, long qwValue, UpdateHashType hashType, byte[] rgbHash, int cbHash) { }
            public void SetLocalSource(string wzPackageOrContainerId, string wzPayloadId, string wzPath) { }
            public void SetDownloadSource(string wzPackageOrContainerId, string wzPayloadId, string wzUrl, string wzUser, string wzPassword) { }
            public void SetVariableNumeric(string wzVariable, long llValue) { }
            public void SetVariableString(string wzVariable, IntPtr wzValue) { }
            public void SetVariableVersion(string wzVariable, long qwValue) { }
            public void CloseSplashScreen() { }
            public int Elevate(IntPtr hwndParent) => 0;
            public void Quit(int dwExitCode) { }
            public void LaunchApprovedExe(IntPtr hwndParent, string wzApprovedExeForElevationId, string wzArguments, int dwWaitForInputIdleTimeout) { }
        }
    }
}
