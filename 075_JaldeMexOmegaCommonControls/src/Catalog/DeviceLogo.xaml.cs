/*
 * Shows a bus logo and tooltip for a device. Setting DeviceBusType swaps the image and tooltip of
 * the named Image and makes the control visible. The three bitmaps are loaded once in the static
 * constructor and shared by every instance.
 */
using Welsaria.Omega.Core.Library.Products;
using JaldeMex.Omega.Common.Controls.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace JaldeMex.Omega.Common.Controls.Catalog
{
    /// <summary>
    /// Interaction logic for DeviceLogo.xaml
    /// </summary>
    public partial class DeviceLogo : UserControl
    {
        /// <summary>
        /// Static, so every logo instance reuses the same decoded images.
        /// </summary>
        private static readonly BitmapImage _bitmapImageModbus;
        private static readonly BitmapImage _bitmapImageCyteza;
        private static readonly BitmapImage _bitmapImageZigBee;

        /// <summary>
        /// The default is BusType.None. The change callback only fires when the value actually
        /// changes, so a logo left at None never runs the switch.
        /// </summary>
        public static readonly DependencyProperty DeviceBusTypeProperty =
            DependencyProperty.Register("DeviceBusType", typeof(BusType), typeof(DeviceLogo),
                                        new FrameworkPropertyMetadata(BusType.None, OnDeviceBusTypePropertyChanged));

        static DeviceLogo()
        {
            _bitmapImageModbus = new BitmapImage();
            _bitmapImageModbus.BeginInit();
            // This is a pack URI into the assembly's Resources/Images folder; the image must be
            // built as a WPF resource for it to resolve.
            _bitmapImageModbus.UriSource = new System.Uri("/JaldeMex.jalneTix.Common.Controls;component/Resources/Images/Logo_Modbus.png", System.UriKind.RelativeOrAbsolute);
            _bitmapImageModbus.EndInit();

            _bitmapImageCyteza = new BitmapImage();
            _bitmapImageCyteza.BeginInit();
            _bitmapImageCyteza.UriSource = new System.Uri("/JaldeMex.jalneTix.Common.Controls;component/Resources/Images/Logo_CYTEZA.png", System.UriKind.RelativeOrAbsolute);
            _bitmapImageCyteza.EndInit();

            _bitmapImageZigBee = new BitmapImage();
            _bitmapImageZigBee.BeginInit();
            _bitmapImageZigBee.UriSource = new System.Uri("/JaldeMex.jalneTix.Common.Controls;component/Resources/Images/Logo_Zigbee.png", System.UriKind.RelativeOrAbsolute);
            _bitmapImageZigBee.EndInit();
        }

        public DeviceLogo()
        {
            InitializeComponent();
        }

        /// <summary>
        ///   Gets or sets the bus type used by the device.
        /// </summary>
        public BusType DeviceBusType
        {
            get { return (BusType)GetValue(DeviceBusTypeProperty); }
            set { SetValue(DeviceBusTypeProperty, value); }
        }

        private static void OnDeviceBusTypePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            DeviceLogo deviceLogo = sender as DeviceLogo;
            if (deviceLogo == null) return;

            // Looks up the Image by its XAML name in this control's namescope.
            Image imageLogo = (Image)deviceLogo.FindName("ImageLogo");

            switch ((BusType)e.NewValue)
            {
                case BusType.ModbusSerial:
                    deviceLogo.Visibility = Visibility.Visible;
                    imageLogo.Source = _bitmapImageModbus;
                    imageLogo.ToolTip = Resources_Controls.txtProductModbusDeviceTooltip;
                    break;
                case BusType.CYTEZA:
                    deviceLogo.Visibility = Visibility.Visible;
                    imageLogo.Source = _bitmapImageCyteza;
                    imageLogo.ToolTip = Resources_Controls.txtProductCytezaDeviceTooltip;
                    break;
                case BusType.Zigbee:
                    deviceLogo.Visibility = Visibility.Visible;
                    imageLogo.Source = _bitmapImageZigBee;
                    imageLogo.ToolTip = Resources_Controls.txtProductZigbeeDeviceTooltip;
                    break;
                // Any other value, None included, hides the logo and clears its image and tooltip.
                default:
                    deviceLogo.Visibility = Visibility.Collapsed;
                    imageLogo.Source = null;
                    imageLogo.ToolTip = null;
                    break;
            }
        }
    }
}
