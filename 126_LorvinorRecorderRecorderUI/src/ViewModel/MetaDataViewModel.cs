/*
 * Wraps a file and its ProjectInformation for display. The file's full path and name are read on
 * demand and are null when no file was given, as with the parameterless constructor.
 */
using System.IO;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Lorvinor.Recorder.Engine.MetaData;

namespace Lorvinor.Recorder.RecorderUI.ViewModel;

public class MetaDataViewModel : ObservableObject
{
    private readonly FileInfo _file;

    public MetaDataViewModel() : this(null, null) { }
    public MetaDataViewModel(FileInfo file, ProjectInformation projectInformation)
    {
        _file = file;
        ProjectInformation = projectInformation;
    }

    public string FullName => _file?.FullName;
    public string FileName => _file?.Name;
    public ProjectInformation ProjectInformation { get; }
}
