/*
 * Label copies the printable fields of one device when it is constructed, turning the individual
 * address and trade into strings and keeping the caller's image name. The setters are private, so
 * the values stay fixed afterwards.
 */
using System;
using Cyteza.Ets.UI;

namespace Cyteza.Ets.LabelCreator
{
    public class Label
    {
        public string Description { get; private set; }
        public string IndividualAddress { get; private set; }
        public string Manufacturer { get; private set; }
        public string Product { get; private set; }
        public string Program { get; private set; }
        public string Room { get; private set; }
        public string Trade { get; private set; }
        public string ImageName { get; private set; }

        public Label(IDevice device, string image)
        {
            Description = device.Description;
            // Unlike Trade, this is converted without a null check, so a device must have an
            // individual address.
            IndividualAddress = device.IndividualAddress.ToString();
            Manufacturer = device.Manufacturer;
            Product = device.Product;
            Program = device.ApplicationProgram;
            Room = device.Room;
            // A device without a trade gets an empty string rather than null.
            Trade = device.Trade != null ? device.Trade.ToString() : String.Empty;
            ImageName = image;
        }
    }
}
