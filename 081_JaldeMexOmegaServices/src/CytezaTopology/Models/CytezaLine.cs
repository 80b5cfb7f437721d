/*
 * Holds one bus line: an optional core Line model, an observable list of segments, and an optional
 * line coupler and power supply. Every setter notifies bindings, and the name is the line label
 * followed by the id.
 */
using System.Collections.ObjectModel;
using Welsaria.Omega.Core.Model;

namespace JaldeMex.Omega.Services.CytezaTopology.Models
{
    using Resources = JaldeMex.Omega.Services.Resources.Resources_Topology;

    public class CytezaLine : CytezaTopologyConfig
    {
        private Line lineModel;
        private readonly ObservableCollection<CytezaSegment> segments;
        private CytezaDevice lineCoupler;
        private CytezaDevice powerSupply;

        public Line LineModel
        {
            get => lineModel;
            set
            {
                lineModel = value;
                OnPropertyChanged(nameof(LineModel));
            }
        }
        public ObservableCollection<CytezaSegment> Segments => segments;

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

        public CytezaLine(int id)
        {
            Id = id;
            Name = Resources.txtLine + " " + id;
            // The segment list is readonly, so change its contents instead of replacing it.
            segments = new ObservableCollection<CytezaSegment>();
        }
    }
}
