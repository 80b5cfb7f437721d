/*
 * The update check at start: looks for a newer release in the update feeds (CheckForUpdates) in
 * the background and hands what it finds to the main window's view model.
 */
using System.Windows;
using Lorvinor.Recorder.RecorderUI.ViewModel;
using Microsoft.Extensions.Logging;

namespace Lorvinor.Recorder.RecorderUI.Startup.Updates;

public static class UpdateCheck
{
    public static void Start(MainWindowViewModel viewModel, ILogger logger)
    {
        _ = Task.Run(async () =>
        {
            var updateInfo = await CheckForUpdates.LookForUpdatesAsync(logger);
            if (updateInfo != null)
                Application.Current?.Dispatcher.Invoke(() => viewModel.UpdateInfo = updateInfo);
        });
    }
}
