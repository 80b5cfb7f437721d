using System;
using System.Collections.Generic;

namespace lanleLor.Base
{
    public class ProductRange
    {
        public ProductRange(string name)
        {
            Name = name;
            Products = new List<ProductLine>();
        }

        public string Name { get; }
        public List<ProductLine> Products { get; set; }
    }

    public class ProductLine
    {
        public ProductLine(string name)
        {
            Name = name;
        }

        public string Name { get; }
        public Version MinimumApplicationVersion { get; set; }
    }

    public class DeviceBranding : Interfaces.IDeviceBranding
    {
        public string DeviceName { get; set; }
        public string ApplicationName { get; set; }
        public string ProductRangeName { get; set; }
        public ProductRange ProductRange { get; set; }
        public string JaegerDeviceName { get; set; }
        public string JaegerApplicationName { get; set; }
        public string JaegerProductRangeName { get; set; }
        public ProductRange JaegerProductRange { get; set; }
        public bool IsJaegerSupported { get; set; }
        public Interfaces.BrandingMode Branding { get; set; }
    }
}
