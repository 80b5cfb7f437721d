// ReSharper disable once CheckNamespace

namespace Cyteza.Ets.Sdk.MasterData
    {
    /// <summary>
    /// Contains the master data of CYTEZA (e.g. mask versions, mediumtypes...).
    /// </summary>
    public sealed class CytezaMasterData : DomObject
        {
        /// <summary>
        /// Each of these fields caches a wrapper collection. A field stays null until its property
        /// is first read, and after that the same instance is returned; no code here resets them.
        /// </summary>
        MasterData.MaskVersionCollection _maskVersions;

        private MediumTypeCollection _mediumtypes;

        private DatapointTypeCollection _datapointTypes;

        private InterfaceObjectTypeCollection _interfaceObjectTypes;

        private InterfaceObjectPropertyCollection _interfaceObjectProperties;

        private PropertyDataTypeCollection _propertyDataTypes; 

        /// <summary>
        /// All three arguments go to the DomObject base. DeagleObject must be an ObjectModel
        /// CytezaMasterData, since every property below casts it to that type.
        /// </summary>
        internal CytezaMasterData (ObjectModel.MasterData.CytezaMasterData deagleObject, DomObject parent, 
            DomCollection parentCollection = null) : base (deagleObject, parent, parentCollection)
            {
            }

		/// <summary>
		/// Gets the version of the MasterData file version.
		/// </summary>
		public uint CurrentVersion
			{
			// Not cached: this value is read from the wrapped object on every call.
			get { return ((ObjectModel.MasterData.CytezaMasterData)DeagleObject).CurrentVersion; }
			}

		/// <summary>
		/// Gets the <see cref="T:Cyteza.Ets.Sdk.MasterData.DatapointTypeCollection">datapoint type collection</see>.
		/// </summary>
		public MasterData.DatapointTypeCollection DatapointTypes
			{
			get
				{
				// The first read builds the wrapper over the ObjectModel collection with this
				// object as parent. Later reads return the cached one, so callers get the same
				// collection instance each time.
				if (_datapointTypes == null)
					{
					_datapointTypes = new DatapointTypeCollection(
						((ObjectModel.MasterData.CytezaMasterData)DeagleObject).DatapointTypes, this);
					}
				return _datapointTypes;
				}
			}

		/// <summary>
		/// Gets the <see cref="T:Cyteza.Ets.Sdk.MasterData.MaskVersionCollection">mask version collection</see>.
		/// </summary>
		public MasterData.MaskVersionCollection MaskVersions
            {
            get
                {
                // Same lazy pattern as above; the MaskVersionCollection gets this object as its
                // parent.
                if (_maskVersions == null)
                    {
                    _maskVersions =
                        new MasterData.MaskVersionCollection (((ObjectModel.MasterData.CytezaMasterData)DeagleObject).MaskVersions,
                                                              this);
                    }
                return _maskVersions;
                }
            }

		/// <summary>
		/// Gets the <see cref="MediumTypeCollection">mediumtype collection</see>.
		/// </summary>
		public MasterData.MediumTypeCollection MediumTypes
        	{
        	get
        		{
                // Lazily created like the other collections, so repeated reads return the same
                // wrapper.
                if (_mediumtypes == null)
                	{
                    _mediumtypes =
                        new MasterData.MediumTypeCollection (((ObjectModel.MasterData.CytezaMasterData)DeagleObject).MediumTypes,
                                                             this);
                	}
                return _mediumtypes;
        		}
        	}


        /// <summary>
        /// Gets the parent <see cref="Root"/> object.
        /// </summary>
        public new Root Parent
        	{
            // Throws InvalidCastException if the parent passed at construction is not a Root.
            get { return (Root) ParentInternal; }
        	}


        /// <summary>
        /// Gets the <see cref="InterfaceObjectTypeCollection">object type collection</see>.
        /// </summary>
        public MasterData.InterfaceObjectTypeCollection InterfaceObjectTypes
        	{
        	get
        		{
                // Created on first access and kept in _interfaceObjectTypes for all later reads.
                if (_interfaceObjectTypes == null)
                	{
                    _interfaceObjectTypes =
                        new InterfaceObjectTypeCollection (((ObjectModel.MasterData.CytezaMasterData)DeagleObject).InterfaceObjectTypes,
                                                           this);
                	}

                return _interfaceObjectTypes;
        		}
        	}


        /// <summary>
        /// Gets the <see cref="InterfaceObjectPropertyCollection">object property collection</see>.
        /// </summary>
        public MasterData.InterfaceObjectPropertyCollection InterfaceObjectProperties
        	{
        	get
        		{
                // Built on first read with this object as parent and cached in
                // _interfaceObjectProperties.
                if (_interfaceObjectProperties == null)
                	{
                    _interfaceObjectProperties =
                        new InterfaceObjectPropertyCollection (((ObjectModel.MasterData.CytezaMasterData)DeagleObject).InterfaceObjectProperties,
                                                               this);
                	}

                return _interfaceObjectProperties;
        		}
        	}


        /// <summary>
        /// Gets the property data type collection.
        /// </summary>
        public MasterData.PropertyDataTypeCollection PropertyDataTypes
        	{
            get
                {
                // Created lazily as for the other collections; the cache is never cleared in this
                // class, so the wrapper lives as long as this object does.
                if (_propertyDataTypes == null)
                    {
                    _propertyDataTypes =
                        new PropertyDataTypeCollection(((ObjectModel.MasterData.CytezaMasterData)DeagleObject).PropertyDataTypes,
                                                       this);
                    }
                return _propertyDataTypes;
                }
            }
        }
    }
