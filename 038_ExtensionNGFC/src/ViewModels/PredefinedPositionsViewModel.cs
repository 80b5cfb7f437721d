/*
 * Exposes an observable list of PredefinedPosition items that starts empty. The collection
 * instance never changes, so callers alter its contents instead of replacing it.
 */
using System.Collections.ObjectModel;
using Extension.NGFC.Model;
using lanleLor.Base.ViewModels;

namespace Extension.NGFC.ViewModels
{
    public class PredefinedPositionsViewModel : ViewModelBase
    {
        public PredefinedPositionsViewModel()
        {
            PredefinedPositions = new ObservableCollection<PredefinedPosition>();
        }

        public ObservableCollection<PredefinedPosition> PredefinedPositions { get; }
    }
}
