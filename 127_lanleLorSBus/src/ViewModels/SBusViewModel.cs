using System.IO;
using System.Text;
using lanleLor.Base.Interfaces;
using lanleLor.Base.ViewModels;
using Microsoft.Practices.Prism.Events;

namespace lanleLor.SBus.ViewModels
{
    /// <summary>
    /// The S-bus editor screen: the strands of one bus type, its overview, and CSV export and import.
    /// </summary>
    public class SBusViewModel : ViewModelBase
    {
        private readonly IMessageBoxService _messageBoxService;

        public SBusViewModel(IMessageBoxService messageBoxService, IEventAggregator eventAggregator, SBusType type)
        {
            _messageBoxService = messageBoxService;
            Manager = new SBusManager();
            Manager.CurrentSBusViewModel = this;
            Strands = new SBusStrandsViewModel(messageBoxService, Manager, eventAggregator, type);
            Overview = new SBusOverviewViewModel(Manager, eventAggregator, type);
        }

        public ISBusManager Manager { get; }

        public SBusStrandsViewModel Strands { get; }

        public SBusOverviewViewModel Overview { get; }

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
