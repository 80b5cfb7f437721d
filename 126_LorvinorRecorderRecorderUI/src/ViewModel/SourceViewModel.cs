/*
 * Presents an input-source configuration in a property grid, with a factory that chooses the view
 * model by configuration type. Id and IsEnabled write through to the wrapped configuration and
 * notify only when the value changes. Type derives a localized label from the configuration's
 * class name.
 */
using System.ComponentModel;

using CommunityToolkit.Mvvm.ComponentModel;

using Lorvinor.Recorder.Engine.Sources;

namespace Lorvinor.Recorder.RecorderUI.ViewModel;

public partial class SourceViewModel : ObservableObject
{
    [ObservableProperty]
    [property: Browsable(false)]
    private bool _isSelected;
    private readonly SourceConfiguration _source;
    protected SourceViewModel(SourceConfiguration source)
    {
        _source = source;
    }

    /// <summary>
    /// Cyteza configurations get their own view model; every other source uses this base class.
    /// </summary>
    public static SourceViewModel Create(SourceConfiguration source) 
        => source switch
        {
            CytezaSourceConfiguration config
                => new CytezaSourceViewModel(config),
            _ 
                => new SourceViewModel(source)
        };

    [Browsable(false)]
    internal SourceConfiguration Source => _source;

    [LocalizedDisplayName("PropName_Source_Id")]
    [LocalizedDescription("PropDesc_Source_Id")]
    [LocalizedCategory("Category_General")]
    public string Id
    {
        get => _source.Id;
        set
        {
            if (value != Id)
            {
                _source.Id = value;
                OnPropertyChanged();
            }
        }
    }
    [LocalizedDisplayName("PropName_Source_IsEnabled")]
    [LocalizedDescription("PropDesc_Source_IsEnabled")]
    [LocalizedCategory("Category_General")]
    public bool IsEnabled
    {
        get => _source.IsEnabled;
        set
        {
            if (value != IsEnabled)
            {
                _source.IsEnabled = value;
                OnPropertyChanged();
            }
        }
    }

    [LocalizedDisplayName("PropName_Source_Type")]
    [LocalizedDescription("PropDesc_Source_Type")]
    [LocalizedCategory("Category_General")]
    public string Type
    {
        get
        {
            var name = _source.GetType().Name;
            // The suffix is cut before lookup, so CytezaSourceConfiguration gives "Cyteza" and resource
            // "SourceType_Cyteza". A missing resource falls back to the cut name.
            if (name.EndsWith(nameof(SourceConfiguration)))
                name = name[..^nameof(SourceConfiguration).Length];
            return Properties.Resources.ResourceManager.GetString("SourceType_" + name) ?? name;
        }
    }

    /// <summary>
    /// The base returns null and is hidden from the grid; derived view models can override it.
    /// </summary>
    [Browsable(false)]
    public virtual string? ShortConnectionString => null;
}
