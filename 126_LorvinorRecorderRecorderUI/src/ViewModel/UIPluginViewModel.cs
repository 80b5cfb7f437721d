/*
 * Adapts an add-in to a menu entry: it supplies the entry's title and icon. When the generated
 * ExecuteCommand runs, it asks the add-in for a control built from the current events and hands it
 * to the host's display callback. Event lists are fetched through delegates at run time, so the
 * add-in sees what is displayed and selected at that moment.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

using Lorvinor.Recorder.Core.Events;
using Lorvinor.Recorder.RecorderUI.Service;
using Lorvinor.Recorder.UIPlugin;

using Microsoft.Extensions.DependencyInjection;

using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace Lorvinor.Recorder.RecorderUI.ViewModel;

public partial class UIPluginViewModel(IUIPlugin uiPlugin,
    Func<IEnumerable<LoggerEvent>> displayedEvents, Func<IEnumerable<LoggerEvent>> selectedEvents,
    Action<Control> showControl, IServiceProvider serviceProvider) : ObservableObject
{
    private readonly IUIPlugin _uiPlugin = uiPlugin;
    private readonly Func<IEnumerable<LoggerEvent>> _displayedEvents = displayedEvents;
    private readonly Func<IEnumerable<LoggerEvent>> _selectedEvents = selectedEvents;
    private readonly Action<Control> _showControl = showControl;
    private readonly IServiceProvider _serviceProvider = serviceProvider;
    private Image? _image = null;

    public string MenuTitle
        => _uiPlugin.MenuTitle;
    public Image? MenuIcon
    {
        get
        {
            // The image is built once and cached; when the add-in has no icon path, the property
            // stays null.
            if (_image == null && _uiPlugin.MenuIcon is not null)
            {
                BitmapImage bitmap = new BitmapImage(new Uri(_uiPlugin.MenuIcon, UriKind.RelativeOrAbsolute));
                bitmap.Freeze();
                _image = new Image { Source = new BitmapImage(new Uri(_uiPlugin.MenuIcon, UriKind.RelativeOrAbsolute)) };
            }
            return _image;
        }
    }

    [RelayCommand]
    private void Execute()
    {
        if (_showControl != null)
        {
            var displayedEvents = _displayedEvents();
            var selectedEvents = _selectedEvents();
            try
            {
                // Only errors thrown while creating or showing the control are caught and shown in
                // a message box, and only if an IDialogService is registered. A null control shows
                // nothing.
                var control = _uiPlugin.CreateControl(displayedEvents, selectedEvents, _serviceProvider);
                if (control != null)
                {
                    _showControl(control);
                }
            }
            catch (Exception ex)
            {
                _serviceProvider.GetService<IDialogService>()?
                    .ShowMessageBox(ex.Message, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
            }
        }
    }
}
