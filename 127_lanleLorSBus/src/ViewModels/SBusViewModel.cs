using System.IO;
using System.Text;
using lanleLor.Base.Events;
using lanleLor.Base.Interfaces;
using lanleLor.Base.ViewModels;
using Microsoft.Practices.Prism.Events;

namespace lanleLor.SBus.ViewModels
{
    /// <summary>
    /// The S-bus editor screen: the strands of one bus type, its overview, the button that adds a
    /// component (through the new-component dialog), and CSV export and import.
    /// </summary>
    public class SBusViewModel : ViewModelBase
    {
        private readonly IMessageBoxService _messageBoxService;
        private readonly IEventAggregator _eventAggregator;
        private SBusAdditionalButtonsViewModel _additionalButtons;

        public SBusViewModel(IMessageBoxService messageBoxService, IEventAggregator eventAggregator, SBusType type)
        {
            _messageBoxService = messageBoxService;
            Manager = new SBusManager();
            Manager.CurrentSBusViewModel = this;
            Strands = new SBusStrandsViewModel(messageBoxService, Manager, eventAggregator, type);
            Overview = new SBusOverviewViewModel(Manager, eventAggregator, type);
            _eventAggregator = eventAggregator;
        }

        public ISBusManager Manager { get; }

        public SBusStrandsViewModel Strands { get; }

        public SBusOverviewViewModel Overview { get; }

        /// <summary>The Add button (made when the view first shows it): a new component, chosen in the new-component dialog.</summary>
        public SBusAdditionalButtonsViewModel AdditionalButtons => _additionalButtons ?? (_additionalButtons =
            new SBusAdditionalButtonsViewModel(() => _eventAggregator.GetEvent<BusyIndicatorViewModelEvent>().Publish(new SBusNewComponentViewModel(_eventAggregator, Manager, null, null))));

        public void ExportToCsv(string path)
        {
            using (var writer = new StreamWriter(path, false, Encoding.UTF8))
            {
                Strands.ExportToCsv(writer);
            }
        }

        /// <summary>
        /// Replaces the strands with those of the file; false, with a message, when the file names
        /// components that this bus type does not have.
        /// </summary>
        public bool ImportFromCsv(string path)
        {
            Strands.Clear();
            using (var reader = new StreamReader(path, Encoding.UTF8))
            {
                Strands.ImportFromCsv(reader);
            }
            if (!Strands.Validate())
            {
                _messageBoxService.ShowError("The file holds components that this S-bus type does not have.", string.Empty);
                return false;
            }
            return true;
        }

        public override void Unload()
        {
            Strands.Unload();
            Overview.Unload();
            base.Unload();
        }
    }
}
