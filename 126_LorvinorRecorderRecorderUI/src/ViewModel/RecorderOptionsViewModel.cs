/*
 * Bindable IRecorderOptions whose project information raises change notifications through a
 * generated property. The parameterless constructor passes a null service provider, which is only
 * stored.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Lorvinor.Recorder.Core.MetaData;
using System;

namespace Lorvinor.Recorder.RecorderUI.ViewModel;

public partial class RecorderOptionsViewModel : ObservableObject, IRecorderOptions
{
    private readonly IServiceProvider _serviceProvider;

    [ObservableProperty] private IProjectInformation _projectInformation;


    public RecorderOptionsViewModel() : this(null)
    {
    }

    public RecorderOptionsViewModel(IServiceProvider serviceProvider)
    {
        _serviceProvider = serviceProvider;
    }
}
