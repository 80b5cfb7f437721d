/*
 * Supplies the header for a numbered strand: a title built from the strand number and a localized
 * word, a remove button that is visible only while the strands view model allows removal, and a
 * remove command forwarded to the strand, which asks for confirmation before removing itself.
 */
using System.Windows;
using lanleLor.Base.ViewModels;
using lanleLor.SBus.Localization;

namespace lanleLor.SBus.ViewModels
{
    public class SBusStrandHeaderViewModel : ViewModelBase
    {
        private readonly SBusStrandViewModel _strand;
        private readonly ISBusManager _manager;

        public SBusStrandHeaderViewModel(SBusStrandViewModel strand, ISBusManager manager)
        {
            _strand = strand;
            _manager = manager;
        }

        public virtual string Header
        {
            get { return _strand.Number + ". " + LocalizableStrings.Localized("Strand"); }
        }

        public Visibility RemoveVisibility
        {
            get
            {
                if (!_manager.StrandsViewModel.CanRemoveStrands)
                {
                    return Visibility.Collapsed;
                }

                return Visibility.Visible;
            }
        }

        public void RemoveSelf()
        {
            _strand.RemoveSelf();
        }
    }
}
