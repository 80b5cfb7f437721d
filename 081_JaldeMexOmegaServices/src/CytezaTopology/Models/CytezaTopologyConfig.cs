/*
 * Base class for areas, lines and segments. It gives each one a numeric Id and a display Name, and
 * every set raises a property-changed notification even when the value is unchanged.
 */
using JaldeMex.Omega.Common.Toolkit;

namespace JaldeMex.Omega.Services.CytezaTopology.Models
{
    public abstract class CytezaTopologyConfig : NotifyPropertyChangedBase
    {
        private int id;
        private string name;

        public int Id
        {
            get => id;
            set
            {
                id = value;
                OnPropertyChanged(nameof(Id));
            }
        }

        public string Name
        {
            get => name;
            set
            {
                name = value;
                OnPropertyChanged(nameof(Name));
            }
        }
    }
}
