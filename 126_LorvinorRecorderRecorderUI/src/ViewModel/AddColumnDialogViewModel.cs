/*
 * Dialog model that turns the chosen event property into a new table column. The view binds
 * Properties and SelectedProperty, then reads NewColumn.
 */
using System.Data;

using CommunityToolkit.Mvvm.ComponentModel;

using Lorvinor.Recorder.Evaluation.Serialization;
namespace Lorvinor.Recorder.RecorderUI.ViewModel
{
    public partial class AddColumnDialogViewModel : ObservableObject
    {
        [ObservableProperty]
        private LoggerEventPropertyViewModel? _selectedProperty;

        public LoggerEventPropertyViewModel[] Properties => LoggerEventPropertyViewModel.RootsForColumns;

        /// <summary>
        /// A new instance is built on every read, and the value is null until a property is chosen.
        /// </summary>
        public ColumnViewModel? NewColumn
        {
            get 
            {
                if (SelectedProperty == null)
                    return null;

                var spec = new ColumnSpecification(SelectedProperty.Path, null, SelectedProperty.FriendlyName, SelectedProperty.DataType);

                // Only string columns carry a maximum length; columns of other types leave it
                // unset.
                if (spec.DataType == DbType.String)
                    spec.MaxLength = SelectedProperty.MaxLength;

                return new ColumnViewModel(SelectedProperty, spec, true);
            }
        }
    }
}
