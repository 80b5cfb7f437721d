using System;
using DO = Cyteza.Ets.ObjectModel;
using DOProduct = Cyteza.Ets.ObjectModel.Product;
using DOMasterData = Cyteza.Ets.ObjectModel.MasterData;
using CytezaTypes = Cyteza.Ets.Common.Types;
using CytezaEnum = Cyteza.Ets.Common.Types.Enumerations;
using Cyteza.Ets.Hawk.TypeDefinitions;
using Cyteza.Ets.Sdk.MasterData;

namespace Cyteza.Ets.Sdk.Product
{
    /// <summary>
    /// Represents a vendor specific extionsion of an ApplicationProgram.
    /// </summary>
    public sealed class ApplicationExtension
    {
        DOProduct.ApplicationProgram _parent;
        Manufacturer _manufacturer;
        BaggageCollection _baggages;

        internal ApplicationExtension(DOProduct.ApplicationProgram deagleObject, Manufacturer manufacturer)
        {
            _parent = deagleObject;
            _manufacturer = manufacturer;
        }

        /// <summary>
        /// Gets the data handler capabilities.
        /// </summary>
        /// <value>The data handler capabilities.</value>
		public CytezaEnum.EtsDataHandlerCapabilities? DataHandlerCapabilities
        {
            get { return new CytezaEnum.EtsDataHandlerCapabilities?(_parent.Extension.DataHandlerCapabilities); }
        }

        /// <summary>
        /// Gets the ETS3 hawk plugin.
        /// </summary>
        /// <value>The ETS3 hawk plugin.</value>
        public Guid Ets3HawkPlugin
        {
            get { return _parent.Extension.Ets3HawkPlugin; }
        }

        /// <summary>
        /// Gets the ETS3 ui plugin.
        /// </summary>
        /// <value>The ETS3 ui plugin.</value>
        public Guid Ets3UiPlugin
        {
            get { return _parent.Extension.Ets3UiPlugin; }
        }

        /// <summary>
        /// Gets the ETS3 data plugin.
        /// </summary>
        /// <value>The ETS3 data plugin.</value>
        public Guid Ets3DataPlugin
        {
            get { return _parent.Extension.Ets3DataPlugin; }
        }

        /// <summary>
        /// Gets the ETS UI plugin.
        /// </summary>
        /// <value>The ETS UI plugin.</value>
        public String EtsUiPlugin
        {
            get { return _parent.Extension.EtsUiPlugin; }
        }

        /// <summary>
        /// Gets the ETS data handler plugin.
        /// </summary>
        /// <value>The ETS data handler plugin.</value>
        public String EtsDataHandlerPlugin
        {
            get { return _parent.Extension.EtsDataHandlerPlugin; }
        }

        /// <summary>
        /// Gets the ETS download plugin.
        /// </summary>
        /// <value>The ETS download plugin.</value>
        public String EtsDownloadPlugin
        {
            get { return _parent.Extension.EtsDownloadPlugin; }
        }

        /// <summary>
        /// Gets the baggages.
        /// </summary>
        /// <value>The baggages.</value>
        public BaggageCollection Baggages
        {
            get
            {
                if (_baggages == null)
                {
                    _baggages = new BaggageCollection(_parent.Extension.Baggages, _manufacturer);
                }
                return _baggages;
            }
        }
    }
}
