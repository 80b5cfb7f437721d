/*
 * Bindable list of product ranges under a name; its Visibility switches from Collapsed to Visible
 * once the first range is added.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace lanleLor.Base
{
    public class SupportedDevices : ViewModels.NotifyPropertyChanged
    {
        private Visibility _visibility = Visibility.Collapsed;

        public IEnumerable<ProductRange> SupportedDevicesCollection => _productRange;

        public string Name { get; set; }

        private List<ProductRange> _productRange = new List<ProductRange>();

        public Visibility Visibility
        {
            get => _visibility;
            private set
            {
                _visibility = value;
                this.OnPropertyChanged(nameof(Visibility));
            }
        }

        public void AddProductRange(ProductRange productRange)
        {
            _productRange.Add(productRange);
            this.Visibility = (_productRange.Count != 0 ? Visibility.Visible : Visibility.Collapsed);
        }

        public void OrderByName()
        {
            // Replaces the list with a sorted copy without raising a change notification;
            // enumerables taken earlier from SupportedDevicesCollection still see the old order.
            this._productRange = this._productRange.OrderBy(pr => pr.Name).ToList();
        }
    }
}
