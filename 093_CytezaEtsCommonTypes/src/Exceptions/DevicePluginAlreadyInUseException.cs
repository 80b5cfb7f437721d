using System;

namespace Cyteza.Ets.Common.Types.Exceptions
{
    /// <summary>
    /// An ObjectModelException with the reason DevicePluginAlreadyInUseException
    /// </summary>
    public class DevicePluginAlreadyInUseException : ObjectModelException
    {
        private string _deviceInfo;
        private string _productInfo;
        private string _manufacturerInfo;

        /// <summary>
        /// Constructor without inner exception.
        /// </summary>
        /// <param name="resourceType">The type of the message resource</param>
        /// <param name="messageResourceName">The name of the message resource</param>
        /// <param name="deviceInfo">Information on the device</param>
        /// <param name="productInfo">Information on the device product</param>
        /// <param name="manufacturerInfo">Information on the manufacturer</param>
        public DevicePluginAlreadyInUseException(Type resourceType, string messageResourceName,
            string deviceInfo,
            string productInfo,
            string manufacturerInfo)
            : base(resourceType, messageResourceName)
        {
            _deviceInfo = deviceInfo;
            _productInfo = productInfo;
            _manufacturerInfo = manufacturerInfo;
        }

        /// <summary>
        /// Constructor without inner exception.
        /// </summary>
        /// <param name="resourceType">The type of the message resource</param>
        /// <param name="formatResourceName">The name of the format resource</param>
        /// <param name="arguments">The format resource arguments</param>
        /// <param name="deviceInfo">Information on the device</param>
        /// <param name="productInfo">Information on the device product</param>
        /// <param name="manufacturerInfo">Information on the manufacturer</param>
        public DevicePluginAlreadyInUseException(Type resourceType, string formatResourceName, object[] arguments,
            string deviceInfo,
            string productInfo,
            string manufacturerInfo)
            : base(resourceType, formatResourceName, arguments)
        {
            _deviceInfo = deviceInfo;
            _productInfo = productInfo;
            _manufacturerInfo = manufacturerInfo;
        }

        /// <summary>
        /// Constructor with inner exception.
        /// </summary>
        /// <param name="resourceType">The type of the message resource</param>
        /// <param name="messageResourceName">The name of the message resource</param>
        /// <param name="innerException">The inner exception</param>
        /// <param name="deviceInfo">Information on the device</param>
        /// <param name="productInfo">Information on the device product</param>
        /// <param name="manufacturerInfo">Information on the manufacturer</param>
        public DevicePluginAlreadyInUseException(Type resourceType, string messageResourceName, Exception innerException,
            string deviceInfo,
            string productInfo,
            string manufacturerInfo)
            : base(resourceType, messageResourceName, innerException)
        {
            _deviceInfo = deviceInfo;
            _productInfo = productInfo;
            _manufacturerInfo = manufacturerInfo;
        }

        /// <summary>
        /// Constructor with inner exception.
        /// </summary>
        /// <param name="innerException">The inner exception</param>
        /// <param name="resourceType">The type of the string resource</param>
        /// <param name="formatResourceName">The name of the format string resource</param>
        /// <param name="deviceInfo">Information on the device</param>
        /// <param name="productInfo">Information on the device product</param>
        /// <param name="manufacturerInfo">Information on the manufacturer</param>
        /// <param name="arguments">The format string arguments</param>
        public DevicePluginAlreadyInUseException(Exception innerException, Type resourceType, string formatResourceName,
          string deviceInfo,
          string productInfo,
          string manufacturerInfo,            
          params object[] arguments)
            : base(innerException, resourceType, formatResourceName, arguments)
        {
            _deviceInfo = deviceInfo;
            _productInfo = productInfo;
            _manufacturerInfo = manufacturerInfo;
        }

        /// <summary>
        /// Returns the device info
        /// </summary>
        public string DeviceInfo
        {
            get { return _deviceInfo; }
        }

        /// <summary>
        /// Returns the product info.
        /// </summary>
        public string ProductInfo
        {
            get { return _productInfo; }
        }

        /// <summary>
        /// Returns the manufacturer info.
        /// </summary>
        public string ManufacturerInfo
        {
            get { return _manufacturerInfo; }
        }
    }
}
