/*
 * Start of the recorder UI: RecorderUI [-m <metadata.json>...] [-l <language>], or
 * RecorderUI analyze <recording> [-m ...] to open a recording in the analysis panel. Prepares the
 * data folder (APPDATABASEDIR) and the log, looks for a licence as the console does (without one
 * the UI runs in demo mode), builds the services and shows the main window.
 */
using System.Globalization;
using System.IO;
using System.Windows;
using CommandLine;
using Lorvinor.Recorder.Core.MetaData;
using Lorvinor.Recorder.Core.Utilities;
using Lorvinor.Recorder.Engine.MetaData;
using Lorvinor.Recorder.RecorderUI.Service;
using Lorvinor.Recorder.RecorderUI.Startup.Updates;
using Lorvinor.Recorder.RecorderUI.View;
using Lorvinor.Recorder.RecorderUI.ViewModel;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Serilog;

namespace Lorvinor.Recorder.RecorderUI.Startup;

public static class Program
{
    [STAThread]
    public static int Main(string[] args)
    {
        bool analyze = args.Length > 0 && args[0] == "analyze";
        Options options = null;
        if (analyze)
            Parser.Default.ParseArguments<AnalyzeOptions>(args.Skip(1)).WithParsed(o => options = o);
        else
            Parser.Default.ParseArguments<Options>(args).WithParsed(o => options = o);
        if (options == null)
            return 3;

        if (options.Language != null)
            CultureInfo.DefaultThreadCurrentUICulture = CultureInfo.CurrentUICulture = new CultureInfo(options.Language);

        string appDataBaseDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
            "Northwind Labs", "Recorder", "v" + typeof(Program).Assembly.GetName().Version!.ToString(2));
        Directory.CreateDirectory(appDataBaseDir);
        Environment.SetEnvironmentVariable("APPDATABASEDIR", appDataBaseDir);

        Log.Logger = new LoggerConfiguration().WriteTo.File(Path.Combine(appDataBaseDir, "RecorderUI.log")).CreateLogger();
        try
        {
            if (!Licensing.InitFromWibuKey() && !Licensing.InitFromDirectory(AppContext.BaseDirectory))
                Licensing.InitFromDirectory(appDataBaseDir);

            var services = ConfigureServices(options);
            var app = new App();
            // A command's error that reaches the UI thread is shown, and the program goes on.
            app.DispatcherUnhandledException += (_, e) =>
            {
                services.GetRequiredService<IDialogService>().ShowMessageBox(e.Exception.Message, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
                e.Handled = true;
            };
            var viewModel = new MainWindowViewModel(services);
            var window = new MainWindow(viewModel);
            var logger = services.GetRequiredService<ILogger<MainWindow>>();

            if (options is AnalyzeOptions { InputFile: not null } analyzeOptions)
            {
                viewModel.ActivePanelName = "AnalyzePanel";
                var analyzePanel = (AnalyzePanelViewModel)viewModel.Pages.First(p => p is AnalyzePanelViewModel);
                window.Loaded += async (_, _) => await analyzePanel.Open(analyzeOptions.InputFile);
            }
            UpdateCheck.Start(viewModel, logger);
            return app.Run(window);
        }
        finally
        {
            Log.CloseAndFlush();
        }
    }

    /// <summary>Logging, the dialogs of the main window and the project information of the -m files.</summary>
    public static IServiceProvider ConfigureServices(Options options)
    {
        var services = new ServiceCollection()
            .AddLogging(builder => builder.ClearProviders().AddSerilog(Log.Logger, false))
            .AddSingleton<IDialogService>(_ => new DialogService(Application.Current.MainWindow));
        var metadata = options.Metadata?.ToList() ?? new List<string>();
        if (metadata.Count > 0)
            services.AddSingleton<IProjectInformation>(new MultiProjectInformation(metadata.Select(ProjectInformation.Load)));
        return services.BuildServiceProvider();
    }
}

public class App : Application
{
    public App()
    {
        Resources.MergedDictionaries.Add(new Panels());
    }
}
