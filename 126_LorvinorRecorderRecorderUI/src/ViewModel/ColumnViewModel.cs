/*
 * View-model helpers of the convert and analyse panels: an export column, the convert operations,
 * the console sink's grid entry, and the DependsOn wiring that re-raises a property (or re-queries
 * a command) when a property it depends on changes.
 */
using System.ComponentModel;
using System.Reflection;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Lorvinor.Recorder.Engine.Sinks;
using Lorvinor.Recorder.Evaluation.Serialization;

namespace Lorvinor.Recorder.RecorderUI.ViewModel;

public enum ConvertOperation
{
    ConvertIndividual,
    Combine,
    ExportToDatabase,
    DisplayInAnalysisPanel,
}

public partial class ColumnViewModel : ObservableObject
{
    [ObservableProperty]
    private bool _isSelected;

    public ColumnViewModel(LoggerEventPropertyViewModel property, ColumnSpecification column, bool isSelected)
    {
        Property = property;
        Column = column;
        _isSelected = isSelected;
    }

    public LoggerEventPropertyViewModel Property { get; }

    public ColumnSpecification Column { get; }

    public string Caption
    {
        get => Column.Caption;
        set
        {
            if (value != Column.Caption)
            {
                Column.Caption = value;
                OnPropertyChanged();
            }
        }
    }
}

public class ConsoleSinkViewModel(ConsoleSinkConfiguration sink) : SinkViewModel(sink)
{
}

internal class ViewModelPropertyDependencies
{
    private static readonly MethodInfo RaisePropertyChanged = typeof(ObservableObject).GetMethod("OnPropertyChanged", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(PropertyChangedEventArgs) }, null)!;
    private readonly Dictionary<string, List<PropertyInfo>> _dependents = new();

    /// <summary>Reads the DependsOn attributes of a view-model type.</summary>
    public void AddDependencies(Type type)
    {
        foreach (var property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            foreach (var dependsOn in property.GetCustomAttributes<DependsOnAttribute>())
            {
                if (!_dependents.TryGetValue(dependsOn.PropertyName, out var list))
                    _dependents[dependsOn.PropertyName] = list = new List<PropertyInfo>();
                list.Add(property);
            }
    }

    /// <summary>From now on a change of a property raises its dependents, and re-queries dependent commands.</summary>
    public void Attach(ObservableObject viewModel)
    {
        viewModel.PropertyChanged += (_, e) =>
        {
            if (e.PropertyName == null || !_dependents.TryGetValue(e.PropertyName, out var dependents))
                return;
            foreach (var dependent in dependents)
            {
                if (dependent.GetValue(viewModel) is IRelayCommand command)
                    command.NotifyCanExecuteChanged();
                RaisePropertyChanged.Invoke(viewModel, new object[] { new PropertyChangedEventArgs(dependent.Name) });
            }
        };
    }
}
