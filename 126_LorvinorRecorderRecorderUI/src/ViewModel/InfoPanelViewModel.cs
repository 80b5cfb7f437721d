using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using CommunityToolkit.Mvvm.Input;
using Lorvinor.Recorder.Core.Utilities;
using Lorvinor.Recorder.RecorderUI.Properties;
using Lorvinor.Recorder.RecorderUI.Service;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace Lorvinor.Recorder.RecorderUI.ViewModel;

public partial class InfoPanelViewModel : PageViewModel
{
	private readonly ILogger<InfoPanelViewModel> _logger;
	private readonly IServiceProvider _serviceProvider;

	public InfoPanelViewModel(IServiceProvider serviceProvider)
	{
		_serviceProvider = serviceProvider;
		// GetRequiredService throws if no logger is registered, so construction needs a configured
		// container.
		_logger = serviceProvider.GetRequiredService<ILogger<InfoPanelViewModel>>();

		Licensing.LicenseChanged += (_, _) =>
		{
			OnPropertyChanged(nameof(LicenseRecorderUI));
			OnPropertyChanged(nameof(LicenseRecorder));
		};
	}

	public override string Name => "InfoPanel";

	public override ImageSource Icon => new BitmapImage(new Uri("/Resources/Info32x32.png", UriKind.RelativeOrAbsolute));

	public override string Title => Resources.InfoPanel_Title;

	public string VersionString
	{
		get
		{
			var version = Assembly.GetExecutingAssembly().GetName().Version;
			return string.Format(Resources.Info_Version, version);
		}
	}

	public string CopyrightString
	{
		get
		{
			var copyright = (AssemblyCopyrightAttribute?) Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyCopyrightAttribute));
			if (copyright != null)
				return copyright.Copyright;

			return string.Empty;
		}
	}

	public string LicenseRecorderUI => Licensing.IsComponentLicensed("RECORDER")
		? Resources.Info_Licensed
		: Resources.Info_NotLicensed;

	public string LicenseRecorder => Licensing.IsComponentLicensed("RECORDER-RUN")
		? Resources.Info_Licensed
		: Resources.Info_NotLicensed;

	/// <summary>
	/// First throws InvalidOperationException if Licensing reports no machine IDs.
	/// </summary>
	public string MachineID => Licensing.MachineIds.First();

	/// <summary>
	/// The toolkit generates an InstallLicenseCommand from this method. A null parameter asks for a
	/// file through the dialog service; a missing service or a null dialog result leaves fileName
	/// null, so nothing happens.
	/// </summary>
	[RelayCommand]
	private void InstallLicense(string? fileName)
	{
		if (fileName == null)
		{
			var dialogService = _serviceProvider.GetService<IDialogService>();
			fileName = dialogService?.ShowOpenFileDialog(Resources.FileFilter_LicenseFiles, "*.lic");
		}

		if (fileName != null)
		{
			try
			{
				Licensing.LoadLicenseData(File.ReadAllBytes(fileName));
			}
			catch (NotLicensedException ex)
			{
				var dialogService = _serviceProvider.GetService<IDialogService>();
				dialogService?.ShowMessageBox(ex.Message, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
				return;
			}

			var applicationLicensePath = Path.Combine(AppContext.BaseDirectory,  "Recorder.lic");
			// Requires APPDATABASEDIR to be set, because Path.Combine throws on a null path.
			var databaseLicensePath = Path.Combine(Environment.GetEnvironmentVariable("APPDATABASEDIR")!, "Recorder.lic");

			// The case-insensitive match skips copying a file that already sits in either standard
			// location, so it is not copied onto itself.
			if (!fileName.Equals(applicationLicensePath, StringComparison.OrdinalIgnoreCase) &&
			    !fileName.Equals(databaseLicensePath, StringComparison.OrdinalIgnoreCase))
			{
				try
				{
					File.Copy(fileName, applicationLicensePath, true);
					Licensing.InitFromFile(applicationLicensePath);
				}
				catch (UnauthorizedAccessException)
				{
					File.Copy(fileName, databaseLicensePath, true);
					Licensing.InitFromFile(databaseLicensePath);
				}
			}
		}
	}
}
