/*
 * The basic (simple design) parameter page of a product or channel: its parameters, its preset
 * choice and an enabled flag that raise change notifications. Pages sort by Order.
 */
using System.Collections.ObjectModel;
using JaldeMex.Omega.Common.Toolkit;

namespace JaldeMex.Omega.Common.Controls.Parameters
{
    public class ProductBasicParameters : NotifyPropertyChangedBase, System.IComparable
    {
        private ComboInput preset;
        private bool isParamsEnabled;

        public ObservableCollection<ProductParameters> Parameters { get; } = new ObservableCollection<ProductParameters>();

        public ComboInput Preset
        {
            get => preset;
            set => RaiseAndSetIfChanged(ref preset, value);
        }

        public bool IsParamsEnabled
        {
            get => isParamsEnabled;
            set => RaiseAndSetIfChanged(ref isParamsEnabled, value);
        }

        public int Order { get; set; }

        public int CompareTo(object obj) => obj is ProductBasicParameters other ? Order.CompareTo(other.Order) : 1;
    }
}
