/*
 * Holds one device found on the bus as a bindable model. Each property setter stores the value and
 * raises PropertyChanged with the property's name on every assignment, even when the value is
 * unchanged. Image bytes and the Icon bitmap are two views of one picture, kept in step through
 * the product image helper resolved in the constructor. Icon and CoreDevice are left out of JSON,
 * so a serialized device carries the picture only as Image bytes and its core link only as
 * CoreDeviceId.
 */
using Newtonsoft.Json;
using Welsaria.Omega.Core.Model;
using System.Windows.Media.Imaging;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Configuration;

namespace JaldeMex.Omega.UI.Diagnostics.Cyteza.Model
{
    /// <summary>
    /// Device Object to be Exposed to this Module Functions. It could contain information from the BusDevice Entity on the Core Services Layer.
    /// </summary>
    public class BusDevice : NotifyPropertyChangedBase
    {
        private string name;
        private string parentName;
        private string address;
        private string label;
        private string modelLabel;
        /// <summary>
        /// Bitmap form of image, written by both the Image setter and the Icon setter.
        /// </summary>
        private BitmapImage icon;
        private ushort maskVersion;
        private byte[] serialNumber;
        private BusDeviceBusState busState;
        private bool inProgMode;
        private bool ignored;
        private string lastTimestamp;
        private int messagesCount;
        private bool isUnknown;

        /// <summary>
        /// Raw picture bytes. This is the copy that survives a JSON round trip, since Icon is
        /// ignored by the serializer.
        /// </summary>
        private byte[] image;
        private Welsaria.Omega.Core.Model.BusDevice coreDevice;
        private int coreDeviceId;
        /// <summary>
        /// Resolved once per instance in the constructor. The Image and Icon setters both call it,
        /// so it must be set before either setter runs.
        /// </summary>
        private readonly IProductImageHelper productImageHelper;
        

        /// <summary>
        /// Stores this device image.
        /// </summary>
        public byte[] Image
        {
            get { return image; }
            // Decodes the new bytes into a small bitmap for icon. PropertyChanged is raised
            // for both Image and Icon.
            set
            {
                image = value;
                icon = productImageHelper.LoadImage(value, false, ImageSize.Small, false);
                OnPropertyChanged("Image");
                OnPropertyChanged("Icon");
            }
        }

        public BusDevice()
        {
            // Newtonsoft.Json calls this parameterless constructor when deserializing, so the
            // helper is in place before the Image setter decodes restored bytes.
            productImageHelper = DIHelper.GetRequiredService<IProductImageHelper>() as IProductImageHelper;
        }

        [JsonIgnore]
        /// <summary>
        /// Image of this device represented as BitmapImage.
        /// </summary>
        public BitmapImage Icon
        {
            get { return icon; }
            // Converts the bitmap back to bytes so that Image, which is serialized, matches the
            // picture shown.
            set
            {
                icon = value;
                image = productImageHelper.GetBytesFromBitmapImage(value);
                OnPropertyChanged("Icon");
            }
        }

        public string Label
        {
            get { return label; }
            set
            {
                label = value;
                OnPropertyChanged("Label");
            }
        }

        public string ModelLabel
        {
            get { return modelLabel; }
            set
            {
                modelLabel = value;
                OnPropertyChanged("ModelLabel");
            }
        }

        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                OnPropertyChanged("Name");
            }
        }

        public string ParentName
        {
            get { return parentName; }
            set
            {
                parentName = value;
                OnPropertyChanged("ParentName");
            }
        }

        public string Address
        {
            get { return address; }
            set
            {
                address = value;
                OnPropertyChanged("Address");
            }
        }

        public ushort MaskVersion
        {
            get { return maskVersion; }
            set
            {
                maskVersion = value;
                OnPropertyChanged("MaskVersion");
            }
        }

        /// <summary>
        /// Byte array representing the serial number of the product.
        /// </summary>
        public byte[] SerialNumber
        {
            get { return serialNumber; }
            // Keeps the caller's array itself rather than a copy. Changing its bytes later alters
            // this device without any notification.
            set
            {
                serialNumber = value;
                OnPropertyChanged("SerialNumber");
            }
        }

        /// <summary>
        /// Device communication status in relation to the bus.
        /// </summary>
        public BusDeviceBusState BusState
        {
            get { return busState; }
            set
            {
                busState = value;
                OnPropertyChanged("BusState");
            }
        }

        /// <summary>
        /// Device programming mode.
        /// </summary>
        public bool InProgMode
        {
            get { return inProgMode; }
            set
            {
                inProgMode = value;
                OnPropertyChanged("InProgMode");
            }
        }

        /// <summary>
        /// Whether this device should be disregarded.
        /// </summary>
        public bool Ignored
        {
            get { return ignored; }
            set
            {
                ignored = value;
                OnPropertyChanged("Ignored");
            }
        }

        /// <summary>
        /// Whether this device is not part of ETS DB.
        /// </summary>
        public bool IsUnknown
        {
            get { return isUnknown; }
            set
            {
                isUnknown = value;
                OnPropertyChanged("IsUnknown");
            }
        }

        /// <summary>
        /// Formatted date and time of the last event captured for this Device.
        /// </summary>
        public string LastTimestamp
        {
            get { return lastTimestamp; }
            set
            {
                lastTimestamp = value;
                OnPropertyChanged("LastTimestamp");
            }
        }

        /// <summary>
        /// Total number of events captured for this Device.
        /// </summary>
        public int MessagesCount
        {
            get { return messagesCount; }
            set
            {
                messagesCount = value;
                OnPropertyChanged("MessagesCount");
            }
        }

        /// <summary>
        /// Excluded from JSON; CoreDeviceId is the serialized link. The two properties are set
        /// separately, and nothing here keeps them in agreement.
        /// </summary>
        [JsonIgnore]
        /// <summary>
        /// Core Device Model from Services Layer.
        /// </summary>
        public Welsaria.Omega.Core.Model.BusDevice CoreDevice
        {
            get { return coreDevice; }
            set
            {
                coreDevice = value;
                OnPropertyChanged("CoreDevice");
            }
        }

        /// <summary>
        /// Core Device id in platform.
        /// </summary>
        public int CoreDeviceId
        {
            get
            {
                return coreDeviceId;
            }
            set
            {
                coreDeviceId = value;
                OnPropertyChanged("CoreDeviceId");
            }
        }
    }
}
