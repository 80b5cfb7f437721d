/*
 * Holds one bus area for the topology view: its id, a name built from the area label and the id,
 * an observable list of lines, a participant flag, and an optional line coupler and power supply.
 * Every setter raises a change notification, even when the value is unchanged, so bound views
 * refresh.
 */
using System.Collections.ObjectModel;

namespace JaldeMex.Omega.Services.CytezaTopology.Models
{
    using Resources = JaldeMex.Omega.Services.Resources.Resources_Topology;

    public class CytezaArea : CytezaTopologyConfig
    {
        private readonly ObservableCollection<CytezaLine> lines;
        private bool hasParticipant;
        private CytezaDevice lineCoupler;
        private CytezaDevice powerSupply;

        public ObservableCollection<CytezaLine> Lines => lines;

        public bool HasParticipant
        {
            get => hasParticipant;
            set
            {
                hasParticipant = value;
                OnPropertyChanged(nameof(HasParticipant));
            }
        }

        public CytezaDevice LineCoupler
        {
            get => lineCoupler;
            set
            {
                lineCoupler = value;
                OnPropertyChanged(nameof(LineCoupler));
            }
        }

        public CytezaDevice PowerSupply
        {
            get => powerSupply;
            set
            {
                powerSupply = value;
                OnPropertyChanged(nameof(PowerSupply));
            }
        }

        public CytezaArea(int id)
        {
            Id = id;
            // For example, id 3 gives the area label followed by " 3".
            Name = Resources.txtArea + " " + id;
            // The list is readonly and has no setter, so bindings keep this same collection. Add
            // and remove items rather than replacing the list.
            lines = new ObservableCollection<CytezaLine>();
            hasParticipant = false;
        }
    }
}
