/*
 * Describes one function of a device, with its product picture and labels, and holds one
 * DatapointViewModel per datapoint. The parent GroupAddressManagementViewModel supplies the
 * installation's addresses, the selected link and the forced addresses, and each datapoint row
 * reads them through this object. The channel listens to each row's PropertyChanged and recomputes
 * ValidatedInfo when a row's validation messages change. Unload detaches those handlers.
 */
using System.Linq;
using System.Windows.Media.Imaging;
using JaldeMex.Omega.Configuration;
using JaldeMex.Omega.Common.Toolkit;
using Welsaria.Omega.Core.Library.Catalog;
using Welsaria.Omega.Core.Model;

namespace JaldeMex.Omega.UI.Design.Controls.Group_Address
{
    public class ChannelItemViewModel : NotifyPropertyChangedBase
    {
        /// <summary>
        /// Public so that the datapoint rows can reach SelectedLink and ForcedGroupAddresses.
        /// </summary>
        public readonly GroupAddressManagementViewModel ParentViewModel;
        /// <summary>
        /// The installation's addresses filtered to this function and taken once at construction.
        /// The rows search it for their computed and linked addresses.
        /// </summary>
        public readonly System.Collections.Generic.List<GroupAddress> FunctionGroupAddresses;
        public readonly IFunction Function;
        IProductImageHelper productImageHelper;
        private BitmapImage productImage;
        private string productLabel;
        private string productLocation;
        private string referenceLabel;
        private string referenceModel;
        private string channelLabel;
        private System.Collections.ObjectModel.ObservableCollection<DatapointViewModel> gaViewModels;

        public BitmapImage ProductImage
        {
            get => this.productImage;
            set
            {
                this.productImage = value;
                OnPropertyChanged(nameof(ProductImage));
            }
        }
        public string ProductLabel
        {
            get => this.productLabel;
            set
            {
                this.productLabel = value;
                OnPropertyChanged(nameof(ProductLabel));
            }
        }
        public string ProductLocation
        {
            get => this.productLocation;
            set
            {
                this.productLocation = value;
                OnPropertyChanged(nameof(ProductLocation));
            }
        }
        public string ReferenceLabel
        {
            get => this.referenceLabel;
            set
            {
                this.referenceLabel = value;
                OnPropertyChanged(nameof(ReferenceLabel));
            }
        }
        public string ReferenceModel
        {
            get => this.referenceModel;
            set
            {
                this.referenceModel = value;
                OnPropertyChanged(nameof(ReferenceModel));
            }
        }
        public string ChannelLabel
        {
            get => this.channelLabel;
            set
            {
                this.channelLabel = value;
                OnPropertyChanged(nameof(ChannelLabel));
            }
        }
        public System.Collections.ObjectModel.ObservableCollection<DatapointViewModel> DatapointsViewModels
        {
            get => this.gaViewModels;
            set
            {
                this.gaViewModels = value;
                OnPropertyChanged(nameof(DatapointsViewModels));
            }
        }

        /// <summary>
        /// Starts true and becomes false once any row has a validation message. For example, one
        /// row with a format error keeps it false until that error clears.
        /// </summary>
        private bool validatedInfo = true;
        public bool ValidatedInfo
        {
            get => validatedInfo;
            set
            {
                if (validatedInfo != value)
                {
                    validatedInfo = value;
                    OnPropertyChanged(nameof(ValidatedInfo));
                }
            }
        }

        public ChannelItemViewModel(IFunction function, GroupAddressManagementViewModel parent)
        {
            // The order matters: FunctionGroupAddresses must be filled before the rows are
            // created, because each DatapointViewModel constructor reads it.
            productImageHelper = DIHelper.GetRequiredService<IProductImageHelper>() as IProductImageHelper;
            ParentViewModel = parent;
            Function = function;

            var busDevice = function.Device as BusDevice;
            // The picture and labels are set only for bus devices; for other devices they stay
            // null. First throws when the product has no reference.
            if (busDevice != null)
            {
                this.ProductImage = productImageHelper.LoadImage(busDevice.Product.References.First().Image, false, ImageSize.Item_L);
                ProductLocation = busDevice.Domain.GetShortPath(true, " ");
                ReferenceLabel = busDevice.Name;
                ReferenceModel = Welsaria.Omega.Core.Design.BusDeviceDesigner.Model(busDevice);
                ProductLabel = LocalizationManager.ShortLabel(busDevice.Product);
            }

            var datapoints = function.GetDatapoints();
            this.FunctionGroupAddresses = parent.InstallationGroupAddresses.Where(ga => ga.FunctionId == function.Id).ToList();
            this.DatapointsViewModels = new System.Collections.ObjectModel.ObservableCollection<DatapointViewModel>();

            // The text is "In" when every datapoint is an input. When any datapoint is an output
            // it is "In" followed by three spaces, which FormatDatapoint uses for the input rows.
            var inDirection = "In" + (datapoints.All(c => !c.IsOutput) ? "" : "   ");

            foreach (var dp in datapoints)
            {
                AddDatapointsViewModel(new DatapointViewModel(dp, this, inDirection));
            }

            ChannelLabel = LocalizationManager.Label(function.Channel);
        }

        /// <summary>
        /// Every row added here is subscribed, so Unload can unsubscribe by walking the same
        /// collection.
        /// </summary>
        private void AddDatapointsViewModel(DatapointViewModel datapointViewModel)
        {
            this.DatapointsViewModels.Add(datapointViewModel);
            datapointViewModel.PropertyChanged += DatapointViewModel_PropertyChanged;
        }


        /// <summary>
        /// Removes the handlers added in AddDatapointsViewModel, so the rows' events no longer
        /// reference this channel.
        /// </summary>
        public void Unload()
        {
            foreach (var model in this.DatapointsViewModels)
            {
                model.PropertyChanged -= DatapointViewModel_PropertyChanged;
            }
        }

        private void DatapointViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(DatapointViewModel.Messages))
            {
                // Every row is checked, not only the sender, because another row may still hold an
                // error.
                ValidatedInfo = DatapointsViewModels.All(m => m.Messages.Count == 0);
            }
        }
    }
}
