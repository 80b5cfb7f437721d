/*
 * Shows one text line per communication data point of a device function, under a heading made of
 * the device name and the localized channel label. The view builds its view model from the
 * function it receives, and the XAML binds to ProductName, ChannelName and Datapoints. All text is
 * computed once, in the view model's constructor, and never refreshed.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Omega.Common.Toolkit;
using Welsaria.Omega.Core.Library.Catalog;
using Welsaria.Omega.Core.Library.ChannelTypes;
using Welsaria.Omega.Core.Model;

namespace JaldeMex.Omega.Common.Controls.Products
{
    /// <summary>
    /// Interaction logic for ConnectionCodesView.xaml
    /// </summary>
    public partial class ConnectionCodesView : UserControl
    {
        private readonly ConnectionCodesViewModel viewModel;

        public ConnectionCodesView(IFunction function)
        {
            InitializeComponent();

            viewModel = new ConnectionCodesViewModel(function);
            DataContext = viewModel;

            Loaded += ConnectionCodesView_Loaded;
            Unloaded += ConnectionCodesView_Unloaded;
        }

        private void ConnectionCodesView_Loaded (object sender, RoutedEventArgs e)
        {
            DataContext = viewModel;
        }

        private void ConnectionCodesView_Unloaded (object sender, RoutedEventArgs e)
        {
            // Clearing the DataContext detaches the bindings from the view model. If the same
            // control is loaded again, the Loaded handler restores the view model.
            DataContext = null;
        }
    }

    public class ConnectionCodesViewModel : NotifyPropertyChangedBase
    {
        private string productName;
        private string channelName;

        public string ProductName
        {
            get { return productName;  }
            set
            {
                productName = value;
                OnPropertyChanged(nameof(ProductName));
            }
        }

        public string ChannelName
        {
            get { return channelName; }
            set
            {
                channelName = value;
                OnPropertyChanged(nameof(ChannelName));
            }
        }
  
        private System.Collections.ObjectModel.ObservableCollection<string> datapoints;
        public System.Collections.ObjectModel.ObservableCollection<string> Datapoints
        {
            get { return datapoints;  }
            set
            {
                datapoints = value;
                OnPropertyChanged("Datapoints");
            }
        }

        public ConnectionCodesViewModel(IFunction function)
        {
            var datapointsSourceList = function.GetDatapoints(null);
            // When every data point is an input, inputs are labelled "In". When at least one
            // output exists, inputs get "In" followed by three spaces. For example, two inputs and
            // one output give "In   - …" and "Out - …". An empty list passes All, but no lines are
            // produced.
            string inDirection = $"In{(datapointsSourceList.All(c => !c.IsOutput) ? "" : "   ")}";

            Datapoints = new System.Collections.ObjectModel.ObservableCollection<string>();
            foreach(var datapoint in datapointsSourceList)
            {
                Datapoints.Add(FormatDatapoint(datapoint, inDirection));
            }

            // Requires function.Device to be non-null, since Name is read from it directly.
            ProductName = function.Device.Name;
            ChannelName = LocalizationManager.Label(function.Channel);
        }

        private string FormatDatapoint (Datapoint datapoint, string inDirection)
        {
            var mainConnectionCode = datapoint.MainCC;
            var isOutput = datapoint.IsOutput;
            var direction = isOutput ? "Out" : inDirection;

            // For example, an output gives "Out - label (Abbrev) - 1 bit (DPT)", with the Abbrev,
            // Size and DPT of the main connection code. That code must be non-null.
            return $"{direction} - {LocalizationManager.Label(datapoint)} ({mainConnectionCode.Abbrev}) - {mainConnectionCode.Size} bit ({mainConnectionCode.DPT})";
        }
    }
}
