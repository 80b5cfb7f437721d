/*
 * Wraps a project device from the underlying object model. Most properties pass straight through
 * to it, and every setter shares one pattern: check write access, open an undo scope, assign,
 * commit. Navigation properties turn the underlying object's position into the matching SDK object
 * by walking the SDK collections from the installation or the manufacturer, and cache the result.
 * The constructor subscribes to the underlying device's PropertyChanged so that the Building,
 * Trade and Line caches are cleared when those properties change. Product, Hardware2Program and
 * CatalogItem build on one another in that order, and each caches even a failed lookup.
 */
using System;
using System.Collections.Generic;
using DeagleProject = Cyteza.Ets.ObjectModel.Project;
namespace Cyteza.Ets.Sdk.Project
{
    public sealed class Device : ProjectRelatedObject
    {
        /// <summary>
        /// Created lazily on first read, and also handed to ActiveParameterInstanceRefs as its
        /// source collection.
        /// </summary>
        private Cyteza.Ets.Sdk.Project.ParameterInstanceRefCollection _parameterInstanceRefs;

        /// <summary>
        /// For this field and the other NullableCrossReference fields, null means not yet resolved.
        /// A wrapper whose Reference is null records a lookup that found nothing, so that lookup is
        /// not repeated.
        /// </summary>
        private Cyteza.Ets.Sdk.NullableCrossReference<Cyteza.Ets.Sdk.Product.Hardware2Program> _hardware2Program;

        private Cyteza.Ets.Sdk.NullableCrossReference<Cyteza.Ets.Sdk.Product.Product> _product;
        private Cyteza.Ets.Sdk.Project.RefComObjectInstanceRefCollection _activeComObjectInstanceRefs;
        private Cyteza.Ets.Sdk.Project.RefParameterInstanceRefCollection _activeParameterInstanceRefs;
        private Cyteza.Ets.Sdk.Project.AdditionalDeviceAddressCollection _additionalAddresses;
        private Cyteza.Ets.Sdk.Project.DeviceBinaryDataCollection _binaryDatas;
        private Cyteza.Ets.Sdk.Project.ComObjectInstanceRefCollection _comObjectInstanceRefs;
        /// <summary>
        /// _line, _trade and _building are the only caches cleared by
        /// TypedDeagleObjectPropertyChanged, and each is rebuilt on the next read of its property.
        /// </summary>
        private Cyteza.Ets.Sdk.Project.Line _line;
        private Cyteza.Ets.Sdk.Project.Trade _trade;
        private Cyteza.Ets.Sdk.NullableCrossReference<Cyteza.Ets.Sdk.Product.CatalogItem> _catalogItem;
        private Cyteza.Ets.Sdk.Project.BuildingPart _building;

        public Cyteza.Ets.Sdk.Project.ParameterInstanceRefCollection ParameterInstanceRefs
        {
            get
            {
                if (_parameterInstanceRefs == null)
                {
                    _parameterInstanceRefs = new Ets.Sdk.Project.ParameterInstanceRefCollection(this.TypedDeagleObject.ParameterInstanceRefs, this);
                }
                return _parameterInstanceRefs;
            }
        }

		internal Device(DeagleProject.Device deagleObject, DomCollectionBase parentCollection) : base(deagleObject, parentCollection.ParentInternal, parentCollection) {
            // Keeps the Building, Trade and Line caches in step with the underlying device. The
            // handler is not detached anywhere in this class, so the underlying object keeps a
            // reference to this wrapper.
            TypedDeagleObject.PropertyChanged += TypedDeagleObjectPropertyChanged;
        }

        private void TypedDeagleObjectPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only these three property names are handled. Product, Hardware2Program, CatalogItem
            // and the lazily created collection wrappers keep whatever they first resolved.
            switch (e.PropertyName)
            {
                case "Building":
                    _building = null;
                    break;
                case "Trade":
                    _trade = null;
                    break;
                case "Line":
                    _line = null;
                    break;
            }
        }

		public Cyteza.Ets.Sdk.Project.Installation Parent
		{
			get { return (Cyteza.Ets.Sdk.Project.Installation)this.ParentInternal; }
		}

		public Cyteza.Ets.Sdk.Product.Product Product
		{
			get
			{
                if (_product == null)
                {
                    // The underlying product's parent is its hardware and its grandparent is its
                    // manufacturer. This assumes a product is present, since a null one would
                    // throw on the next line.
                    Cyteza.Ets.ObjectModel.Product.Product deagleProduct = this.TypedDeagleObject.Product;
                    // If the manufacturer is not in Root.Manufacturers, the result is cached as
                    // null. Hardware2Program and CatalogItem then resolve to null as well.
                    if (this.Root.Manufacturers.ContainsDeagleObject(deagleProduct.Parent.Parent))
                    {
                        // The manufacturer and the hardware are looked up by name, and the product
                        // itself by its underlying object.
                        _product = new Cyteza.Ets.Sdk.NullableCrossReference<Cyteza.Ets.Sdk.Product.Product>((Cyteza.Ets.Sdk.Product.Product)this.Root.Manufacturers[deagleProduct.Parent.Parent.Name].Hardware[deagleProduct.Parent.Name].Products[deagleProduct]);
                    }
                    else
                    {
                        _product = new Cyteza.Ets.Sdk.NullableCrossReference<Cyteza.Ets.Sdk.Product.Product>(null);
                    }
                }
                return _product.Reference;
			}
		}

		public Cyteza.Ets.Sdk.Product.Hardware2Program Hardware2Program
		{
			get
			{
                if (_hardware2Program == null)
                {
                    // Reading Product here may trigger its own lookup. The mapping is taken from
                    // that product's hardware, from its Hardware2Programs collection, keyed by the
                    // underlying mapping object.
                    if (this.Product != null)
                    {
                        _hardware2Program = new Cyteza.Ets.Sdk.NullableCrossReference<Cyteza.Ets.Sdk.Product.Hardware2Program>((Cyteza.Ets.Sdk.Product.Hardware2Program)this.Product.Parent.Hardware2Programs[this.TypedDeagleObject.Hardware2Program]);
                    }
                    else
                    {
                        _hardware2Program = new Cyteza.Ets.Sdk.NullableCrossReference<Cyteza.Ets.Sdk.Product.Hardware2Program>(null);
                    }
                }
                return _hardware2Program.Reference;
			}
		}

		public bool HasPropertyPages
		{
			get { return TypedDeagleObject.HasPropertyPages; }
		}

		public bool HasTransferParametersImplementation
		{
			get { return TypedDeagleObject.HasTransferParametersImplementation; }
		}

		public Cyteza.Ets.Sdk.Project.Installation Installation
		{
			get { return this.Parent; }
		}

		public Cyteza.Ets.Sdk.Project.DeviceCollection ParentCollection
		{
			get { return (Cyteza.Ets.Sdk.Project.DeviceCollection)this.ParentCollectionInternal; }
		}

		public Cyteza.Ets.Sdk.Project.Trade Trade
		{
			get
			{
                // The lookup runs only when the device has an underlying trade and nothing is
                // cached. With no underlying trade and an empty cache, this returns null.
                if ((this.TypedDeagleObject.Trade != null) && (_trade == null))
                {
                    Cyteza.Ets.ObjectModel.Project.Trade deagleTradePathElement = this.TypedDeagleObject.Trade;
                    // Collects the path from the device's trade up to its top-level trade, leaf
                    // first. For trade C under B under A the list becomes [C, B, A].
                    List<Cyteza.Ets.ObjectModel.Project.Trade> pathPortions = new List<Ets.ObjectModel.Project.Trade>();
                    pathPortions.Add(deagleTradePathElement);
                    while (deagleTradePathElement.ParentTrade != null)
                    {
                        deagleTradePathElement = deagleTradePathElement.ParentTrade;
                        pathPortions.Add(deagleTradePathElement);
                    }
                    // Starts from the installation's top-level Trades with the last entry (A),
                    // then walks back down through A.Trades[B] and B.Trades[C]. Each used entry is
                    // removed, so the loop ends at the leaf.
                    _trade = (Cyteza.Ets.Sdk.Project.Trade)this.Parent.Trades[pathPortions[pathPortions.Count - 1]];
                    pathPortions.RemoveAt(pathPortions.Count - 1);
                    while (pathPortions.Count > 0)
                    {
                        _trade = (Cyteza.Ets.Sdk.Project.Trade)_trade.Trades[pathPortions[pathPortions.Count - 1]];
                        pathPortions.RemoveAt(pathPortions.Count - 1);
                    }
                }
                return _trade;
			}
		}

		public Cyteza.Ets.Sdk.Project.RefComObjectInstanceRefCollection ActiveComObjectInstanceRefs
		{
			get
			{
                if (_activeComObjectInstanceRefs == null)
                {
                    // Built with the installation and this device's ComObjectInstanceRefs, so
                    // reading this property also creates that collection if it does not exist yet.
                    _activeComObjectInstanceRefs = new Ets.Sdk.Project.RefComObjectInstanceRefCollection(TypedDeagleObject.ActiveCommunicationObjectInstanceRefs, Parent, ComObjectInstanceRefs);
                }
                return _activeComObjectInstanceRefs;
			}
		}

		public Cyteza.Ets.Sdk.Project.RefParameterInstanceRefCollection ActiveParameterInstanceRefs
		{
			get
			{
                if (_activeParameterInstanceRefs == null)
                {
                    // Built the same way as the active communication objects, here drawing on
                    // ParameterInstanceRefs, which this may create as a side effect.
                    _activeParameterInstanceRefs = new Ets.Sdk.Project.RefParameterInstanceRefCollection(TypedDeagleObject.ActiveParameterInstanceRefs, Parent, ParameterInstanceRefs);
                }
                return _activeParameterInstanceRefs;
			}
		}

		public Cyteza.Ets.Sdk.Project.AdditionalDeviceAddressCollection AdditionalAddresses
		{
			get
			{
                if (_additionalAddresses == null)
                {
                    _additionalAddresses = new Ets.Sdk.Project.AdditionalDeviceAddressCollection(TypedDeagleObject.AdditionalAddresses, this, null);
                }
                return _additionalAddresses;
			}
		}

		public ushort? Address
		{
			get { return TypedDeagleObject.Address; }
			set
			{
                // Every setter in this class follows this order: check write access on the root,
                // open an undo scope holding the old and new values, assign to the underlying
                // device, then Commit. Commit is reached only if the assignment did not throw.
                this.Root.ValidateWriteAccess(this);
				using(PropertyChangeUndoSupport undo = new PropertyChangeUndoSupport("Address", this, this.Address, value))
				{
					TypedDeagleObject.Address = value;
					undo.Commit();
				}
			}
		}

		public bool Broken
		{
			get { return TypedDeagleObject.Broken; }
		}
		
		public byte[] SerialNumber
		{
			get { return TypedDeagleObject.SerialNumber; }
			set
			{
                this.Root.ValidateWriteAccess(this);
				using(PropertyChangeUndoSupport undo = new PropertyChangeUndoSupport("SerialNumber", this, this.SerialNumber, value))
				{
					TypedDeagleObject.SerialNumber = value;
					undo.Commit();
				}
			}
		}

		public bool ApplicationProgramLoaded
		{
			get { return TypedDeagleObject.ApplicationProgramLoaded; }
			set
			{
                this.Root.ValidateWriteAccess(this);
				using(PropertyChangeUndoSupport undo = new PropertyChangeUndoSupport("ApplicationProgramLoaded", this, this.ApplicationProgramLoaded, value))
				{
					TypedDeagleObject.ApplicationProgramLoaded = value;
					undo.Commit();
				}
			}
		}

		public Cyteza.Ets.Sdk.Project.DeviceBinaryDataCollection BinaryDatas
		{
			get
			{
                if (_binaryDatas == null)
                {
                    _binaryDatas = new Ets.Sdk.Project.DeviceBinaryDataCollection(TypedDeagleObject.BinaryDatas, this);
                }
                return _binaryDatas;
			}
		}

		public Cyteza.Ets.Sdk.Project.BuildingPart Building
		{
			get
			{
                // Uses the same path walk as Trade, but over building parts. For room R in floor F
                // in building B the list becomes [R, F, B]. B is then taken from the
                // installation's Buildings, and F and R from each BuildingParts collection in
                // turn.
                if ((this.TypedDeagleObject.Building != null) && (_building == null))
                {
                    Cyteza.Ets.ObjectModel.Project.BuildingPart deagleBuildingPathElement = this.TypedDeagleObject.Building;
                    List<Cyteza.Ets.ObjectModel.Project.BuildingPart> pathPortions = new List<Ets.ObjectModel.Project.BuildingPart>();
                    pathPortions.Add(deagleBuildingPathElement);
                    while (deagleBuildingPathElement.ParentBuildingPart != null)
                    {
                        deagleBuildingPathElement = deagleBuildingPathElement.ParentBuildingPart;
                        pathPortions.Add(deagleBuildingPathElement);
                    }
                    _building = (Cyteza.Ets.Sdk.Project.BuildingPart)this.Parent.Buildings[pathPortions[pathPortions.Count - 1]];
                    pathPortions.RemoveAt(pathPortions.Count - 1);
                    while (pathPortions.Count > 0)
                    {
                        _building = (Cyteza.Ets.Sdk.Project.BuildingPart)_building.BuildingParts[pathPortions[pathPortions.Count - 1]];
                        pathPortions.RemoveAt(pathPortions.Count - 1);
                    }
                }
                return _building;
			}
		}

		public Cyteza.Ets.Sdk.Product.CatalogItem CatalogItem
		{
			get
			{
                // Searches the catalog of the product's manufacturer (Product.Parent.Parent) for
                // an item matching both this Product and this Hardware2Program. The result is
                // cached once, whether or not a match was found.
                if (_catalogItem == null)
                {
                    if (this.Product != null)
                    {
                        if (this.Product.Parent.Parent.CatalogSections != null)
                        {
                            foreach (Cyteza.Ets.Sdk.Product.CatalogSection rootCatalogSection in this.Product.Parent.Parent.CatalogSections)
                            {
                                // FindInChildren sets _catalogItem on a match, so a non-null field
                                // here means the search is done and the remaining root sections
                                // are skipped.
                                FindInChildren(rootCatalogSection);
                                if (_catalogItem != null)
                                {
                                    return _catalogItem.Reference;
                                }
                            }
                        }
                        // Reached when no root section held a match or the manufacturer has no
                        // catalog sections. A null reference is cached so the search runs only
                        // once.
                        _catalogItem = new Ets.Sdk.NullableCrossReference<Cyteza.Ets.Sdk.Product.CatalogItem>(null);
                    }
                    else
                    {
                        _catalogItem = new Ets.Sdk.NullableCrossReference<Cyteza.Ets.Sdk.Product.CatalogItem>(null);
                    }
                }
                return _catalogItem.Reference;
			}
		}

        /// <summary>
        /// Depth-first search in which a section's own items are checked before its subsections,
        /// and the first match wins. It relies on _catalogItem being null on entry, which the
        /// CatalogItem getter ensures.
        /// </summary>
        private void FindInChildren(Product.CatalogSection catalogSection)
        {
            foreach (Product.CatalogItem catalogItem in catalogSection.CatalogItems)
            {
                // Both sides are compared with ==. Product and Hardware2Program are read through
                // their cached properties, so checking many items does not repeat their lookups.
                if ((catalogItem.Product == this.Product) && (catalogItem.Hardware2Program == this.Hardware2Program))
                {
                    _catalogItem = new Ets.Sdk.NullableCrossReference<Cyteza.Ets.Sdk.Product.CatalogItem>(catalogItem);
                    return;
                }
            }
            foreach (Product.CatalogSection subcatSection in catalogSection.CatalogSections)
            {
                FindInChildren(subcatSection);
                // Once a deeper call has found a match, the remaining sibling subsections are not
                // visited.
                if (_catalogItem != null)
                {
                    return;
                }
            }
        }

		public string Comment
		{
			get { return TypedDeagleObject.Comment; }
			set
			{
                this.Root.ValidateWriteAccess(this);
				using(PropertyChangeUndoSupport undo = new PropertyChangeUndoSupport("Comment", this, this.Comment, value))
				{
					TypedDeagleObject.Comment = value;
					undo.Commit();
				}
			}
		}

		public bool CommunicationPartLoaded
		{
			get { return TypedDeagleObject.CommunicationPartLoaded; }
			set
			{
                this.Root.ValidateWriteAccess(this);
				using(PropertyChangeUndoSupport undo = new PropertyChangeUndoSupport("CommunicationPartLoaded", this, this.CommunicationPartLoaded, value))
				{
					TypedDeagleObject.CommunicationPartLoaded = value;
					undo.Commit();
				}
			}
		}

		public Cyteza.Ets.Sdk.Project.ComObjectInstanceRefCollection ComObjectInstanceRefs
		{
			get
			{
                if (_comObjectInstanceRefs == null)
                {
                    _comObjectInstanceRefs = new Ets.Sdk.Project.ComObjectInstanceRefCollection(TypedDeagleObject.ComObjectInstanceReferences, this);
                }
                return _comObjectInstanceRefs;
			}
		}

		public Cyteza.Ets.Common.Types.Enumerations.CompletionStatus CompletionStatus
		{
			get { return TypedDeagleObject.CompletionStatus; }
			set
			{
                this.Root.ValidateWriteAccess(this);
				using(PropertyChangeUndoSupport undo = new PropertyChangeUndoSupport("CompletionStatus", this, this.CompletionStatus, value))
				{
					TypedDeagleObject.CompletionStatus = value;
					undo.Commit();
				}
			}
		}

		public string Description
		{
			get { return TypedDeagleObject.Description; }
			set
			{
                this.Root.ValidateWriteAccess(this);
				using(PropertyChangeUndoSupport undo = new PropertyChangeUndoSupport("Description", this, this.Description, value))
				{
					TypedDeagleObject.Description = value;
					undo.Commit();
				}
			}
		}
		
		public bool HasActiveCommunicationObjects
		{
			get { return TypedDeagleObject.HasActiveCommunicationObjects; }
		}


		public bool HasAnyActivityChangedSinceLastCall
		{
			get { return TypedDeagleObject.HasAnyActivityChangedSinceLastCall; }
		}


		public bool HasContextMenuItems
		{
			get { return TypedDeagleObject.HasContextMenuItems; }
		}


		public bool HasEtsLegacyPlugins
		{
			get { return TypedDeagleObject.HasEtsLegacyPlugins; }
		}

		public bool HasIndividualAddress
		{
			get { return TypedDeagleObject.HasIndividualAddress; }
		}

		public bool HasParameterDialog
		{
			get { return TypedDeagleObject.HasParameterDialog; }
		}

		public ushort? IndividualAddress
		{
			get { return TypedDeagleObject.IndividualAddress; }
		}

		public string IndividualAddressString
		{
			get { return TypedDeagleObject.IndividualAddressString; }
		}

		public bool IndividualAddressLoaded
		{
			get { return TypedDeagleObject.IndividualAddressLoaded; }
			set
			{
                this.Root.ValidateWriteAccess(this);
				using(PropertyChangeUndoSupport undo = new PropertyChangeUndoSupport("IndividualAddressLoaded", this, this.IndividualAddressLoaded, value))
				{
					TypedDeagleObject.IndividualAddressLoaded = value;
					undo.Commit();
				}
			}
		}

		public string InstallationHints
		{
			get { return TypedDeagleObject.InstallationHints; }
			set
			{
                this.Root.ValidateWriteAccess(this);
				using(PropertyChangeUndoSupport undo = new PropertyChangeUndoSupport("InstallationHints", this, this.InstallationHints, value))
				{
					TypedDeagleObject.InstallationHints = value;
					undo.Commit();
				}
			}
		}

		public Cyteza.Ets.Common.Types.IPConfig IpConfig
		{
			get { return TypedDeagleObject.IpConfig; }
			set
			{
                this.Root.ValidateWriteAccess(this);
				using(PropertyChangeUndoSupport undo = new PropertyChangeUndoSupport("IpConfig", this, this.IpConfig, value))
				{
					TypedDeagleObject.IpConfig = value;
					undo.Commit();
				}
			}
		}

		public bool IsBrokenForEditing
		{
			get { return TypedDeagleObject.IsBrokenForEditing; }
		}

		public bool IsCoupler
		{
			get { return TypedDeagleObject.IsCoupler; }
		}

		public bool IsPlRepeater
		{
			get { return TypedDeagleObject.IsPlRepeater; }
		}

		public DateTime LastDownload
		{
			get { return TypedDeagleObject.LastDownload; }
		}

		public DateTime LastModified
		{
			get { return TypedDeagleObject.LastModified; }
		}

		public Cyteza.Ets.Sdk.Project.Line Line
		{
			get
			{
                if (_line == null)
                {
                    // Unlike Trade and Building, only one level is walked: the line's parent area
                    // comes from the installation's Areas, and the line from that area's Lines.
                    // With no underlying line the field stays null, and the lookup is retried on
                    // each read.
                    Cyteza.Ets.ObjectModel.Project.Line deagleLine = this.TypedDeagleObject.Line;
                    if (deagleLine != null)
                    {
                        Cyteza.Ets.ObjectModel.Project.Area deagleArea = deagleLine.Parent;
                        Ets.Sdk.Project.Area area = (Cyteza.Ets.Sdk.Project.Area)this.Installation.Areas[deagleArea];
                        _line = (Ets.Sdk.Project.Line)area.Lines[deagleLine];
                    }
                }
                return _line;
			}
		}

		public bool LockedForEditing
		{
			get { return TypedDeagleObject.LockedForEditing; }
		}

		/// <summary>The device supports secure communication.</summary>
		public bool IsSecureEnabled
		{
			get { return TypedDeagleObject.IsSecureEnabled; }
		}

		/// <summary>Whether the device communicates securely (only for a device that supports it).</summary>
		public bool DeviceSecurityMode
		{
			get { return TypedDeagleObject.DeviceSecurityMode; }
			set
			{
				this.Root.ValidateWriteAccess(this);
				using(PropertyChangeUndoSupport undo = new PropertyChangeUndoSupport("DeviceSecurityMode", this, this.DeviceSecurityMode, value))
				{
					TypedDeagleObject.DeviceSecurityMode = value;
					undo.Commit();
				}
			}
		}

		/// <summary>The communication objects of the device, those of its module instances included.</summary>
		public IEnumerable<ComObjectInstanceRef> GetAllComObjectInstanceRefs()
		{
			// A lazy iterator, so nothing is read until the sequence is enumerated. It yields the
			// entries of ComObjectInstanceRefs in that collection's order.
			foreach (ComObjectInstanceRef comObject in ComObjectInstanceRefs)
			{
				yield return comObject;
			}
		}

		/// <summary>The parameters of the device's module instances (their ids hold the module definition, _MD-).</summary>
		public IEnumerable<ParameterInstanceRef> GetAllModuleInstanceParameterInstanceRefs()
		{
			foreach (ParameterInstanceRef parameter in ParameterInstanceRefs)
			{
				// string.Contains is an ordinal, case-sensitive test, so only Ids holding this
				// exact substring pass. The filter runs again on each enumeration.
				if (parameter.Id.Contains("_MD-"))
				{
					yield return parameter;
				}
			}
		}

		public uint MaxAddresses
		{
			get { return TypedDeagleObject.MaxAddresses; }
		}

		public uint MaxAssociations
		{
			get { return TypedDeagleObject.MaxAssociations; }
		}

		public bool MediumConfigLoaded
		{
			get { return TypedDeagleObject.MediumConfigLoaded; }
			set
			{
                this.Root.ValidateWriteAccess(this);
				using(PropertyChangeUndoSupport undo = new PropertyChangeUndoSupport("MediumConfigLoaded", this, this.MediumConfigLoaded, value))
				{
					TypedDeagleObject.MediumConfigLoaded = value;
					undo.Commit();
				}
			}
		}

		public string Name
		{
			get { return TypedDeagleObject.Name; }
			set
			{
                this.Root.ValidateWriteAccess(this);
				using(PropertyChangeUndoSupport undo = new PropertyChangeUndoSupport("Name", this, this.Name, value))
				{
					TypedDeagleObject.Name = value;
					undo.Commit();
				}
			}
		}

		public bool ParametersLoaded
		{
			get { return TypedDeagleObject.ParametersLoaded; }
			set
			{
                this.Root.ValidateWriteAccess(this);
				using(PropertyChangeUndoSupport undo = new PropertyChangeUndoSupport("ParametersLoaded", this, this.ParametersLoaded, value))
				{
					TypedDeagleObject.ParametersLoaded = value;
					undo.Commit();
				}
			}
		}

		public Guid PersistedUniqueIdentifier
		{
			get { return this.TypedDeagleObject.PersistedId; }
		}


		/// <summary>
		/// Hides the base property with the device-specific type. The cast runs on every access and
		/// is used by all forwarding members above.
		/// </summary>
		internal new DeagleProject.Device TypedDeagleObject
		{
			get { return (DeagleProject.Device)(this.DeagleObject); }
		}
    }
}
