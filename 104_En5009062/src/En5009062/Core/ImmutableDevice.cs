namespace En5009062.Core
{
    using System;
    using Cyteza.Kim.Common;
    using Cyteza.Kim.Kim.AttributeAnnotations;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using Cyteza.Kim.Common.TaggedString.Interfaces;
    using VDS.RDF;
    using Ontology.Cyteza;
    using En5009062.Core;
    using En5009062.Tag;
    using En5009062.Loc;
    using Cyteza.Kim.Kim.Predefined;

    /// <summary>
    /// Immutable version of <see cref="Device"/>
    /// </summary>
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#Device")]
    public class ImmutableDevice : Cyteza.Kim.Kim.Predefined.UniqueKimInstance, IImmutableDevice
    {
		private IReadOnlyCollection<(string predicate, INode)> additionalproperties;
		private String iri;
		private System.String assignedTrade;
		private IReadOnlyCollection<System.String> comment;
		private IReadOnlyCollection<ILanguageTaggedString> description;
		private System.String firmware;
		private System.String hardware;
		private System.String individualAddress;
		private System.String installationHints;
		private System.Nullable<System.DateTime> lastDownloaded;
		private System.Nullable<System.DateTime> lastModified;
		private System.String serialNumber;
		private System.String state;
		private IReadOnlyCollection<ILanguageTaggedString> title;
		private IReadOnlyCollection<IImmutablePhenomenonQualityKind> actsOnPhenomenonQualityKind;
		private IReadOnlyCollection<IImmutableEquipmentQualityKind> adjustsEquipmentQualityKind;
		private IReadOnlyCollection<IImmutableAsset> containsAsset;
		private IReadOnlyCollection<IImmutableChannel> hasChannel;
		private IReadOnlyCollection<IImmutableEquipment> hasPart;
		private IImmutableProduct hasProduct;
		private IReadOnlyCollection<IImmutableGateway> hasProxy;
		private IReadOnlyCollection<IImmutableQualityKind> hasQualityKind;
		private IReadOnlyCollection<IImmutableApplicationProgram> hosts;
		private IReadOnlyCollection<En5009062.Loc.IImmutableLocation> isEquipmentOf;
		private IReadOnlyCollection<IImmutableEquipmentQualityKind> measuresEquipmentQualityKind;
		private IReadOnlyCollection<IImmutablePhenomenonQualityKind> observesPhenomenonQualityKind;
		private IReadOnlyCollection<IImmutableFunctionalBlock> supportsFunctionalBlock;

        /// <summary>
        /// Initializes a new instance of the <see cref="ImmutableDevice" /> class.
        /// </summary>
		/// <param name="additionalproperties">A collection of additional RDF properties attached to this entity</param>
		/// <param name="iri">The IRI of this object</param>
		/// <param name="assignedTrade">Literal value of <see cref="Device.AssignedTrade"/></param>
		/// <param name="comment">Collection of <see cref="Device.Comment"/></param>
		/// <param name="description">Collection of <see cref="Device.Description"/></param>
		/// <param name="firmware">Literal value of <see cref="Device.Firmware"/></param>
		/// <param name="hardware">Literal value of <see cref="Device.Hardware"/></param>
		/// <param name="individualAddress">Literal value of <see cref="Device.IndividualAddress"/></param>
		/// <param name="installationHints">Literal value of <see cref="Device.InstallationHints"/></param>
		/// <param name="lastDownloaded">Literal value of <see cref="Device.LastDownloaded"/></param>
		/// <param name="lastModified">Literal value of <see cref="Device.LastModified"/></param>
		/// <param name="serialNumber">Literal value of <see cref="Device.SerialNumber"/></param>
		/// <param name="state">Literal value of <see cref="Device.State"/></param>
		/// <param name="title">Collection of <see cref="Device.Title"/></param>
		/// <param name="actsOnPhenomenonQualityKind">Collection of <see cref="Device.ActsOnPhenomenonQualityKind"/></param>
		/// <param name="adjustsEquipmentQualityKind">Collection of <see cref="Device.AdjustsEquipmentQualityKind"/></param>
		/// <param name="containsAsset">Collection of <see cref="Device.ContainsAsset"/></param>
		/// <param name="hasChannel">Collection of <see cref="Device.HasChannel"/></param>
		/// <param name="hasPart">Collection of <see cref="Device.HasPart"/></param>
		/// <param name="hasProduct">An instance of type <see cref="Product"/></param>
		/// <param name="hasProxy">Collection of <see cref="Device.HasProxy"/></param>
		/// <param name="hasQualityKind">Collection of <see cref="Device.HasQualityKind"/></param>
		/// <param name="hosts">Collection of <see cref="Device.Hosts"/></param>
		/// <param name="isEquipmentOf">Collection of <see cref="Device.IsEquipmentOf"/></param>
		/// <param name="measuresEquipmentQualityKind">Collection of <see cref="Device.MeasuresEquipmentQualityKind"/></param>
		/// <param name="observesPhenomenonQualityKind">Collection of <see cref="Device.ObservesPhenomenonQualityKind"/></param>
		/// <param name="supportsFunctionalBlock">Collection of <see cref="Device.SupportsFunctionalBlock"/></param>
        public ImmutableDevice(IReadOnlyCollection<(string predicate, INode)> additionalproperties, String iri, System.String assignedTrade, IReadOnlyCollection<System.String> comment, IReadOnlyCollection<ILanguageTaggedString> description, System.String firmware, System.String hardware, System.String individualAddress, System.String installationHints, System.Nullable<System.DateTime> lastDownloaded, System.Nullable<System.DateTime> lastModified, System.String serialNumber, System.String state, IReadOnlyCollection<ILanguageTaggedString> title, IReadOnlyCollection<IImmutablePhenomenonQualityKind> actsOnPhenomenonQualityKind, IReadOnlyCollection<IImmutableEquipmentQualityKind> adjustsEquipmentQualityKind, IReadOnlyCollection<IImmutableAsset> containsAsset, IReadOnlyCollection<IImmutableChannel> hasChannel, IReadOnlyCollection<IImmutableEquipment> hasPart, IImmutableProduct hasProduct, IReadOnlyCollection<IImmutableGateway> hasProxy, IReadOnlyCollection<IImmutableQualityKind> hasQualityKind, IReadOnlyCollection<IImmutableApplicationProgram> hosts, IReadOnlyCollection<En5009062.Loc.IImmutableLocation> isEquipmentOf, IReadOnlyCollection<IImmutableEquipmentQualityKind> measuresEquipmentQualityKind, IReadOnlyCollection<IImmutablePhenomenonQualityKind> observesPhenomenonQualityKind, IReadOnlyCollection<IImmutableFunctionalBlock> supportsFunctionalBlock)
        {
			this.additionalproperties = additionalproperties;
			this.iri = iri;
			this.assignedTrade = assignedTrade;
			this.comment = comment;
			this.description = description;
			this.firmware = firmware;
			this.hardware = hardware;
			this.individualAddress = individualAddress;
			this.installationHints = installationHints;
			this.lastDownloaded = lastDownloaded;
			this.lastModified = lastModified;
			this.serialNumber = serialNumber;
			this.state = state;
			this.title = title;
			this.actsOnPhenomenonQualityKind = actsOnPhenomenonQualityKind;
			this.adjustsEquipmentQualityKind = adjustsEquipmentQualityKind;
			this.containsAsset = containsAsset;
			this.hasChannel = hasChannel;
			this.hasPart = hasPart;
			this.hasProduct = hasProduct;
			this.hasProxy = hasProxy;
			this.hasQualityKind = hasQualityKind;
			this.hosts = hosts;
			this.isEquipmentOf = isEquipmentOf;
			this.measuresEquipmentQualityKind = measuresEquipmentQualityKind;
			this.observesPhenomenonQualityKind = observesPhenomenonQualityKind;
			this.supportsFunctionalBlock = supportsFunctionalBlock;
        }

        private ImmutableDevice()
        {
        }
        #region  Properties

	/// <summary>
    /// A collection of additional RDF properties attached to this entity
    ///</summary>
	[Order(146)]
	[Iri("http://iot.cyteza.org/_additionalProperties")]
	public IReadOnlyCollection<(string, INode)> _additionalProperties
	{
		get { return NullableHelper.Required(this.additionalproperties); }
		private set { this.additionalproperties = value; }
	}

	/// <summary>
    /// The IRI of this object
    ///</summary>
	[Order(155)]
	[Iri("http://iot.cyteza.org/_iri")]
	public String _iri
	{
		get { return NullableHelper.Required(this.iri); }
		private set { this.iri = value; }
	}

	/// <summary>
    /// The mac trade (i.e. type of product/equipment) this device has been assigned to by the configurator. 
    /// An example: Selsatia 2141 00 CYTEZA Push-button for 2-fold rocker, reed contact, studio black, glass has one sensor module with the sensor module trade CYTEZA push-button.
    ///</summary>
	[Order(164)]
	[Iri("http://schema.cyteza.org/2020/ontology/mac#assignedTrade")]
	[LiteralType("http://www.w3.org/2001/XMLSchema#string")]
	public System.String AssignedTrade
	{
		get { return this.assignedTrade; }
		private set { this.assignedTrade = value; }
	}

	/// <summary>
    /// A comment that allows to add information in a (structured) CYTEZA XML file. It is normally only shown in development tools.
    ///</summary>
	[Order(174)]
	[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#comment")]
	[LiteralType("http://www.w3.org/2001/XMLSchema#string")]
	public IReadOnlyCollection<System.String> Comment
	{
		get { return NullableHelper.Required(this.comment); }
		private set { this.comment = value; }
	}

	/// <summary>
    /// A description of the product (i.e. not a functional description of this device, but a unstructured text that describes shortly what this devices should be used for).
    ///</summary>
	[Order(184)]
	[Iri("http://purl.org/dc/terms/description")]
	[LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
	public IReadOnlyCollection<ILanguageTaggedString> Description
	{
		get { return NullableHelper.Required(this.description); }
		private set { this.description = value; }
	}

	/// <summary>
    /// The functional firmware of a CYTEZA certified product (e.g. 1.1 for BAU 57B0 version 1.1), related to ProductFirmware, which relates to typical firmwares.
    ///</summary>
	[Order(194)]
	[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#firmware")]
	[LiteralType("http://www.w3.org/2001/XMLSchema#string")]
	public System.String Firmware
	{
		get { return this.firmware; }
		private set { this.firmware = value; }
	}

	/// <summary>
    /// The hardware version of the hardware of a CYTEZA certified product (e.g. 1.1 for BAU 57B0 version 1.1), related to ProductHardware, which relates to typical hardware.    
    ///</summary>
	[Order(204)]
	[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#hardware")]
	[LiteralType("http://www.w3.org/2001/XMLSchema#string")]
	public System.String Hardware
	{
		get { return this.hardware; }
		private set { this.hardware = value; }
	}

	/// <summary>
    /// The physical address of this device
    ///</summary>
	[Order(214)]
	[Iri("http://schema.cyteza.org/2020/ontology/cyteza#individualAddress")]
	[LiteralType("http://www.w3.org/2001/XMLSchema#string")]
	public System.String IndividualAddress
	{
		get { return NullableHelper.Required(this.individualAddress); }
		private set { this.individualAddress = value; }
	}

	/// <summary>
    /// Installation hints for CYTEZA certified products
    ///</summary>
	[Order(224)]
	[Iri("http://schema.cyteza.org/2020/ontology/cyteza#installationHints")]
	[LiteralType("http://www.w3.org/2001/XMLSchema#string")]
	public System.String InstallationHints
	{
		get { return this.installationHints; }
		private set { this.installationHints = value; }
	}

	/// <summary>
    /// Timestamp when the device's software has been last downloaded.
    ///</summary>
	[Order(234)]
	[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#lastDownloaded")]
	[LiteralType("http://www.w3.org/2001/XMLSchema#dateTime")]
	public System.Nullable<System.DateTime> LastDownloaded
	{
		get { return this.lastDownloaded; }
		private set { this.lastDownloaded = value; }
	}

	/// <summary>
    /// Timestamp when this device or equipment has been modified, e.g. when data or firmware has changed.
    ///</summary>
	[Order(244)]
	[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#lastModified")]
	[LiteralType("http://www.w3.org/2001/XMLSchema#dateTime")]
	public System.Nullable<System.DateTime> LastModified
	{
		get { return this.lastModified; }
		private set { this.lastModified = value; }
	}

	/// <summary>
    /// A cyteza serial number (cytezaSerial)
    ///</summary>
	[Order(254)]
	[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#serialNumber")]
	[LiteralType("http://www.w3.org/2001/XMLSchema#string")]
	public System.String SerialNumber
	{
		get { return this.serialNumber; }
		private set { this.serialNumber = value; }
	}

	/// <summary>
    /// the state of this device
    ///</summary>
	[Order(264)]
	[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#state")]
	[LiteralType("http://www.w3.org/2001/XMLSchema#string")]
	public System.String State
	{
		get { return this.state; }
		private set { this.state = value; }
	}

	/// <summary>
    /// A user-given name for the CYTEZA-based object. The title is only relevant for (structured) CYTEZA XML files and is e.g. shown in interfaces that allow to import or export data into CYTEZA XML files. Hence, the titel should allow to differentiate it from other related objects. There is no defined size for this property. 
    ///</summary>
	[Order(274)]
	[Iri("http://purl.org/dc/terms/title")]
	[LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
	public IReadOnlyCollection<ILanguageTaggedString> Title
	{
		get { return NullableHelper.Required(this.title); }
		private set { this.title = value; }
	}

	/// <summary>
    /// X acts on phenomenon for classification of the phenomenon qualities (e.g. temperature, humidity, illumination, acceleration, water level, gas concentration, etc.) the thing can act.
    ///</summary>
	[Order(284)]
	[Iri("http://schema.cyteza.org/2020/ontology/cyteza#actsOnPhenomenonQualityKind")]
	public IReadOnlyCollection<IImmutablePhenomenonQualityKind> ActsOnPhenomenonQualityKind
	{
		get { return NullableHelper.Required(this.actsOnPhenomenonQualityKind); }
		private set { this.actsOnPhenomenonQualityKind = value; }
	}
	#pragma warning disable 1591
	IReadOnlyCollection<IPhenomenonQualityKind> IEquipment.ActsOnPhenomenonQualityKind => ActsOnPhenomenonQualityKind;
	#pragma warning restore 1591

	/// <summary>
    /// X adjusts equipment for classification of the equipment qualities (e.g. temperature, humidity, illumination, acceleration, water level, gas concentration, etc.)  the thing can adjust.
    ///</summary>
	[Order(296)]
	[Iri("http://schema.cyteza.org/2020/ontology/cyteza#adjustsEquipmentQualityKind")]
	public IReadOnlyCollection<IImmutableEquipmentQualityKind> AdjustsEquipmentQualityKind
	{
		get { return NullableHelper.Required(this.adjustsEquipmentQualityKind); }
		private set { this.adjustsEquipmentQualityKind = value; }
	}
	#pragma warning disable 1591
	IReadOnlyCollection<IEquipmentQualityKind> IEquipment.AdjustsEquipmentQualityKind => AdjustsEquipmentQualityKind;
	#pragma warning restore 1591

	/// <summary>
    /// This asset contains another assets.
    ///</summary>
	[Order(308)]
	[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#containsAsset")]
	public IReadOnlyCollection<IImmutableAsset> ContainsAsset
	{
		get { return NullableHelper.Required(this.containsAsset); }
		private set { this.containsAsset = value; }
	}
	#pragma warning disable 1591
	IReadOnlyCollection<IAsset> IAsset.ContainsAsset => ContainsAsset;
	#pragma warning restore 1591

	/// <summary>
    /// a channel of the device
    ///</summary>
	[Order(320)]
	[Iri("http://schema.cyteza.org/2020/ontology/cyteza#hasChannel")]
	public IReadOnlyCollection<IImmutableChannel> HasChannel
	{
		get { return NullableHelper.Required(this.hasChannel); }
		private set { this.hasChannel = value; }
	}
	#pragma warning disable 1591
	IReadOnlyCollection<IChannel> IDevice.HasChannel => HasChannel;
	#pragma warning restore 1591

	/// <summary>
    /// This device contains other equipment.
    ///</summary>
	[Order(332)]
	[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#hasPart")]
	public IReadOnlyCollection<IImmutableEquipment> HasPart
	{
		get { return NullableHelper.Required(this.hasPart); }
		private set { this.hasPart = value; }
	}
	#pragma warning disable 1591
	IReadOnlyCollection<IEquipment> IEquipment.HasPart => HasPart;
	#pragma warning restore 1591

	/// <summary>
    /// The product within a catalog that this device or equipment is
    ///</summary>
	[Order(344)]
	[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#hasProduct")]
	public IImmutableProduct HasProduct
	{
		get { return this.hasProduct; }
		private set { this.hasProduct = value; }
	}
	IProduct IEquipment.HasProduct => HasProduct;

	/// <summary>
    /// Represents one or more gateway proxies for the equipment. For example, an ethernet KNXnet/IP router acts like a gateway to a CYTEZA network which may include BACnet equipment.
    ///</summary>
	[Order(356)]
	[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#hasProxy")]
	public IReadOnlyCollection<IImmutableGateway> HasProxy
	{
		get { return NullableHelper.Required(this.hasProxy); }
		private set { this.hasProxy = value; }
	}
	#pragma warning disable 1591
	IReadOnlyCollection<IGateway> IDevice.HasProxy => HasProxy;
	#pragma warning restore 1591

	/// <summary>
    /// X has quality kind for classification of the qualities (e.g. operational modes) the thing has. For example, the CO sensor has a mode quality kind of commissioning, which is different from the normal operational mode of the sensor. This property complements Device.hasStatusQualityKind, .hasEventQualityKind and Device.hasAlarmQualityKind.
    ///</summary>
	[Order(368)]
	[Iri("http://schema.cyteza.org/2020/ontology/cyteza#hasQualityKind")]
	public IReadOnlyCollection<IImmutableQualityKind> HasQualityKind
	{
		get { return NullableHelper.Required(this.hasQualityKind); }
		private set { this.hasQualityKind = value; }
	}
	#pragma warning disable 1591
	IReadOnlyCollection<IQualityKind> IEquipment.HasQualityKind => HasQualityKind;
	#pragma warning restore 1591

	/// <summary>
    /// An application program that has been assigned to this device
    ///</summary>
	[Order(380)]
	[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#hosts")]
	public IReadOnlyCollection<IImmutableApplicationProgram> Hosts
	{
		get { return NullableHelper.Required(this.hosts); }
		private set { this.hosts = value; }
	}
	#pragma warning disable 1591
	IReadOnlyCollection<IApplicationProgram> IDevice.Hosts => Hosts;
	#pragma warning restore 1591

	/// <summary>
    /// A location this device or equipment is located in.
    ///</summary>
	[Order(392)]
	[Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#isEquipmentOf")]
	public IReadOnlyCollection<En5009062.Loc.IImmutableLocation> IsEquipmentOf
	{
		get { return NullableHelper.Required(this.isEquipmentOf); }
		private set { this.isEquipmentOf = value; }
	}
	#pragma warning disable 1591
	IReadOnlyCollection<En5009062.Loc.ILocation> IEquipment.IsEquipmentOf => IsEquipmentOf;
	#pragma warning restore 1591

	/// <summary>
    /// X measures equipment for classification of the qualities (e.g. temperature, humidity, illumination, acceleration, water level, gas concentration, etc.)  the thing can measure.
    ///</summary>
	[Order(404)]
	[Iri("http://schema.cyteza.org/2020/ontology/cyteza#measuresEquipmentQualityKind")]
	public IReadOnlyCollection<IImmutableEquipmentQualityKind> MeasuresEquipmentQualityKind
	{
		get { return NullableHelper.Required(this.measuresEquipmentQualityKind); }
		private set { this.measuresEquipmentQualityKind = value; }
	}
	#pragma warning disable 1591
	IReadOnlyCollection<IEquipmentQualityKind> IEquipment.MeasuresEquipmentQualityKind => MeasuresEquipmentQualityKind;
	#pragma warning restore 1591

	/// <summary>
    /// This classifies the type of sensors (phenomenon quality kind) of the equipment.
    ///</summary>
	[Order(416)]
	[Iri("http://schema.cyteza.org/2020/ontology/cyteza#observesPhenomenonQualityKind")]
	public IReadOnlyCollection<IImmutablePhenomenonQualityKind> ObservesPhenomenonQualityKind
	{
		get { return NullableHelper.Required(this.observesPhenomenonQualityKind); }
		private set { this.observesPhenomenonQualityKind = value; }
	}
	#pragma warning disable 1591
	IReadOnlyCollection<IPhenomenonQualityKind> IEquipment.ObservesPhenomenonQualityKind => ObservesPhenomenonQualityKind;
	#pragma warning restore 1591

	/// <summary>
    /// a functional block that the device supports
    ///</summary>
	[Order(428)]
	[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#supportsFunctionalBlock")]
	public IReadOnlyCollection<IImmutableFunctionalBlock> SupportsFunctionalBlock
	{
		get { return NullableHelper.Required(this.supportsFunctionalBlock); }
		private set { this.supportsFunctionalBlock = value; }
	}
	#pragma warning disable 1591
	IReadOnlyCollection<IFunctionalBlock> IDevice.SupportsFunctionalBlock => SupportsFunctionalBlock;
	#pragma warning restore 1591
        #endregion
	/// <summary>
	/// Creates a copy of this object that also implements <see cref="IImmutableDevice"/> but can be referenced without
	/// risk of change by calling code
	/// </summary>
	/// <returns></returns>
        public IImmutableDevice CopyToIImmutableDevice()
        {
            var copyFrom = this;
            var returnValue = new ImmutableDevice();
            using (CopyToEntityScope scope = CopyToEntityScope.GetOrCreateScope())
            {
                scope.RegisterCopy(copyFrom, returnValue);
				var newadditionalproperties = new ReadOnlyCollection<(string predicate, INode)>(copyFrom._additionalProperties.ToList());
				var newiri = copyFrom._iri;
				var newassignedTrade = copyFrom.AssignedTrade;
				var newcomment = new ReadOnlyCollection<System.String>(copyFrom.Comment.ToList());
				var newdescription = new ReadOnlyCollection<ILanguageTaggedString>(copyFrom.Description.ToList());
				var newfirmware = copyFrom.Firmware;
				var newhardware = copyFrom.Hardware;
				var newindividualAddress = copyFrom.IndividualAddress;
				var newinstallationHints = copyFrom.InstallationHints;
				var newlastDownloaded = copyFrom.LastDownloaded;
				var newlastModified = copyFrom.LastModified;
				var newserialNumber = copyFrom.SerialNumber;
				var newstate = copyFrom.State;
				var newtitle = new ReadOnlyCollection<ILanguageTaggedString>(copyFrom.Title.ToList());
				var newactsOnPhenomenonQualityKind = new ReadOnlyCollection<IImmutablePhenomenonQualityKind>(copyFrom.ActsOnPhenomenonQualityKind.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy,  propertyToCopy.CopyToIImmutablePhenomenonQualityKind)).ToList());
				var newadjustsEquipmentQualityKind = new ReadOnlyCollection<IImmutableEquipmentQualityKind>(copyFrom.AdjustsEquipmentQualityKind.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy,  propertyToCopy.CopyToIImmutableEquipmentQualityKind)).ToList());
				var newcontainsAsset = new ReadOnlyCollection<IImmutableAsset>(copyFrom.ContainsAsset.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy,  propertyToCopy.CopyToIImmutableAsset)).ToList());
				var newhasChannel = new ReadOnlyCollection<IImmutableChannel>(copyFrom.HasChannel.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy,  propertyToCopy.CopyToIImmutableChannel)).ToList());
				var newhasPart = new ReadOnlyCollection<IImmutableEquipment>(copyFrom.HasPart.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy,  propertyToCopy.CopyToIImmutableEquipment)).ToList());
				var newhasProduct = copyFrom.HasProduct == null ? null : scope.CopyOrReturnExistingCopy(copyFrom.HasProduct, copyFrom.HasProduct.CopyToIImmutableProduct);
				var newhasProxy = new ReadOnlyCollection<IImmutableGateway>(copyFrom.HasProxy.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy,  propertyToCopy.CopyToIImmutableGateway)).ToList());
				var newhasQualityKind = new ReadOnlyCollection<IImmutableQualityKind>(copyFrom.HasQualityKind.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy,  propertyToCopy.CopyToIImmutableQualityKind)).ToList());
				var newhosts = new ReadOnlyCollection<IImmutableApplicationProgram>(copyFrom.Hosts.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy,  propertyToCopy.CopyToIImmutableApplicationProgram)).ToList());
				var newisEquipmentOf = new ReadOnlyCollection<En5009062.Loc.IImmutableLocation>(copyFrom.IsEquipmentOf.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy,  propertyToCopy.CopyToIImmutableLocation)).ToList());
				var newmeasuresEquipmentQualityKind = new ReadOnlyCollection<IImmutableEquipmentQualityKind>(copyFrom.MeasuresEquipmentQualityKind.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy,  propertyToCopy.CopyToIImmutableEquipmentQualityKind)).ToList());
				var newobservesPhenomenonQualityKind = new ReadOnlyCollection<IImmutablePhenomenonQualityKind>(copyFrom.ObservesPhenomenonQualityKind.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy,  propertyToCopy.CopyToIImmutablePhenomenonQualityKind)).ToList());
				var newsupportsFunctionalBlock = new ReadOnlyCollection<IImmutableFunctionalBlock>(copyFrom.SupportsFunctionalBlock.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy,  propertyToCopy.CopyToIImmutableFunctionalBlock)).ToList());
				returnValue._additionalProperties = newadditionalproperties;
				returnValue._iri = newiri;
				returnValue.AssignedTrade = newassignedTrade;
				returnValue.Comment = newcomment;
				returnValue.Description = newdescription;
				returnValue.Firmware = newfirmware;
				returnValue.Hardware = newhardware;
				returnValue.IndividualAddress = newindividualAddress;
				returnValue.InstallationHints = newinstallationHints;
				returnValue.LastDownloaded = newlastDownloaded;
				returnValue.LastModified = newlastModified;
				returnValue.SerialNumber = newserialNumber;
				returnValue.State = newstate;
				returnValue.Title = newtitle;
				returnValue.ActsOnPhenomenonQualityKind = newactsOnPhenomenonQualityKind;
				returnValue.AdjustsEquipmentQualityKind = newadjustsEquipmentQualityKind;
				returnValue.ContainsAsset = newcontainsAsset;
				returnValue.HasChannel = newhasChannel;
				returnValue.HasPart = newhasPart;
				returnValue.HasProduct = newhasProduct;
				returnValue.HasProxy = newhasProxy;
				returnValue.HasQualityKind = newhasQualityKind;
				returnValue.Hosts = newhosts;
				returnValue.IsEquipmentOf = newisEquipmentOf;
				returnValue.MeasuresEquipmentQualityKind = newmeasuresEquipmentQualityKind;
				returnValue.ObservesPhenomenonQualityKind = newobservesPhenomenonQualityKind;
				returnValue.SupportsFunctionalBlock = newsupportsFunctionalBlock;
                return returnValue;
            }
        }
	/// <summary>
	/// Creates a copy of this object that also implements <see cref="IMutableDevice"/> but can be changed as required
	/// </summary>
	/// <returns></returns>
        public IMutableDevice CopyToIMutableDevice()
        {
            return MutableDevice.CopyFromIImmutableDevice(this);
        }
	IImmutableEquipment IImmutableEquipment.CopyToIImmutableEquipment()
	{
		return CopyToIImmutableDevice();
	}

	IMutableEquipment IImmutableEquipment.CopyToIMutableEquipment()
	{
		return CopyToIMutableDevice();
	}
	IImmutableAsset IImmutableAsset.CopyToIImmutableAsset()
	{
		return CopyToIImmutableDevice();
	}

	IMutableAsset IImmutableAsset.CopyToIMutableAsset()
	{
		return CopyToIMutableDevice();
	}
	IImmutableThing IImmutableThing.CopyToIImmutableThing()
	{
		return CopyToIImmutableDevice();
	}

	IMutableThing IImmutableThing.CopyToIMutableThing()
	{
		return CopyToIMutableDevice();
	}
	Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIImmutableThing()
	{
		return CopyToIImmutableDevice();
	}

	Cyteza.Kim.Kim.Predefined.Owl.IMutableThing Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIMutableThing()
	{
		return CopyToIMutableDevice();
	}
	Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity.CopyToImmutableEntity()
	{
		return CopyToIImmutableDevice();
	}

	Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity.CopyToMutableEntity()
	{
		return CopyToIMutableDevice();
	}
	/// <summary>
	/// Creates a IImmutableDevice from a IMutableDevice
	/// </summary>
	/// <param name="copyFrom">The object to copy from</param>
	/// <returns>A copy that also implements <see cref="IImmutableDevice"/> and exhibits read-only behaviour</returns>
        internal static IImmutableDevice CopyFromIMutableDevice(IMutableDevice copyFrom)
        {
            var returnValue = new ImmutableDevice();
            using (CopyToEntityScope scope = CopyToEntityScope.GetOrCreateScope())
            {
                scope.RegisterCopy(copyFrom, returnValue);
				var newadditionalproperties = new ReadOnlyCollection<(string predicate, INode)>(new List<(string predicate, INode)>(copyFrom._additionalProperties));
				var newiri = copyFrom._iri;
				var newassignedTrade = copyFrom.AssignedTrade;
				var newcomment = new ReadOnlyCollection<System.String>(new List<System.String>(copyFrom.Comment));
				var newdescription = new ReadOnlyCollection<ILanguageTaggedString>(new List<ILanguageTaggedString>(copyFrom.Description));
				var newfirmware = copyFrom.Firmware;
				var newhardware = copyFrom.Hardware;
				var newindividualAddress = copyFrom.IndividualAddress;
				var newinstallationHints = copyFrom.InstallationHints;
				var newlastDownloaded = copyFrom.LastDownloaded;
				var newlastModified = copyFrom.LastModified;
				var newserialNumber = copyFrom.SerialNumber;
				var newstate = copyFrom.State;
				var newtitle = new ReadOnlyCollection<ILanguageTaggedString>(new List<ILanguageTaggedString>(copyFrom.Title));
				var newactsOnPhenomenonQualityKind = new ReadOnlyCollection<IImmutablePhenomenonQualityKind>(copyFrom.ActsOnPhenomenonQualityKind.Select(propertyToCopy => propertyToCopy is IMutablePhenomenonQualityKind mutable ? scope.CopyOrReturnExistingCopy(propertyToCopy, mutable.CopyToIImmutablePhenomenonQualityKind) : scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutablePhenomenonQualityKind).InvalidOperationWhenNull().CopyToIImmutablePhenomenonQualityKind)).ToList());
				var newadjustsEquipmentQualityKind = new ReadOnlyCollection<IImmutableEquipmentQualityKind>(copyFrom.AdjustsEquipmentQualityKind.Select(propertyToCopy => propertyToCopy is IMutableEquipmentQualityKind mutable ? scope.CopyOrReturnExistingCopy(propertyToCopy, mutable.CopyToIImmutableEquipmentQualityKind) : scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableEquipmentQualityKind).InvalidOperationWhenNull().CopyToIImmutableEquipmentQualityKind)).ToList());
				var newcontainsAsset = new ReadOnlyCollection<IImmutableAsset>(copyFrom.ContainsAsset.Select(propertyToCopy => propertyToCopy is IMutableAsset mutable ? scope.CopyOrReturnExistingCopy(propertyToCopy, mutable.CopyToIImmutableAsset) : scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableAsset).InvalidOperationWhenNull().CopyToIImmutableAsset)).ToList());
				var newhasChannel = new ReadOnlyCollection<IImmutableChannel>(copyFrom.HasChannel.Select(propertyToCopy => propertyToCopy is IMutableChannel mutable ? scope.CopyOrReturnExistingCopy(propertyToCopy, mutable.CopyToIImmutableChannel) : scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableChannel).InvalidOperationWhenNull().CopyToIImmutableChannel)).ToList());
				var newhasPart = new ReadOnlyCollection<IImmutableEquipment>(copyFrom.HasPart.Select(propertyToCopy => propertyToCopy is IMutableEquipment mutable ? scope.CopyOrReturnExistingCopy(propertyToCopy, mutable.CopyToIImmutableEquipment) : scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableEquipment).InvalidOperationWhenNull().CopyToIImmutableEquipment)).ToList());
				var newhasProduct = copyFrom.HasProduct == null ? null : copyFrom.HasProduct is IMutableProduct mutableProduct ? scope.CopyOrReturnExistingCopy(copyFrom.HasProduct, mutableProduct.CopyToIImmutableProduct) : scope.CopyOrReturnExistingCopy(copyFrom.HasProduct, (copyFrom.HasProduct as IImmutableProduct).InvalidOperationWhenNull().CopyToIImmutableProduct);
				var newhasProxy = new ReadOnlyCollection<IImmutableGateway>(copyFrom.HasProxy.Select(propertyToCopy => propertyToCopy is IMutableGateway mutable ? scope.CopyOrReturnExistingCopy(propertyToCopy, mutable.CopyToIImmutableGateway) : scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableGateway).InvalidOperationWhenNull().CopyToIImmutableGateway)).ToList());
				var newhasQualityKind = new ReadOnlyCollection<IImmutableQualityKind>(copyFrom.HasQualityKind.Select(propertyToCopy => propertyToCopy is IMutableQualityKind mutable ? scope.CopyOrReturnExistingCopy(propertyToCopy, mutable.CopyToIImmutableQualityKind) : scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableQualityKind).InvalidOperationWhenNull().CopyToIImmutableQualityKind)).ToList());
				var newhosts = new ReadOnlyCollection<IImmutableApplicationProgram>(copyFrom.Hosts.Select(propertyToCopy => propertyToCopy is IMutableApplicationProgram mutable ? scope.CopyOrReturnExistingCopy(propertyToCopy, mutable.CopyToIImmutableApplicationProgram) : scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableApplicationProgram).InvalidOperationWhenNull().CopyToIImmutableApplicationProgram)).ToList());
				var newisEquipmentOf = new ReadOnlyCollection<En5009062.Loc.IImmutableLocation>(copyFrom.IsEquipmentOf.Select(propertyToCopy => propertyToCopy is En5009062.Loc.IMutableLocation mutable ? scope.CopyOrReturnExistingCopy(propertyToCopy, mutable.CopyToIImmutableLocation) : scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as En5009062.Loc.IImmutableLocation).InvalidOperationWhenNull().CopyToIImmutableLocation)).ToList());
				var newmeasuresEquipmentQualityKind = new ReadOnlyCollection<IImmutableEquipmentQualityKind>(copyFrom.MeasuresEquipmentQualityKind.Select(propertyToCopy => propertyToCopy is IMutableEquipmentQualityKind mutable ? scope.CopyOrReturnExistingCopy(propertyToCopy, mutable.CopyToIImmutableEquipmentQualityKind) : scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableEquipmentQualityKind).InvalidOperationWhenNull().CopyToIImmutableEquipmentQualityKind)).ToList());
				var newobservesPhenomenonQualityKind = new ReadOnlyCollection<IImmutablePhenomenonQualityKind>(copyFrom.ObservesPhenomenonQualityKind.Select(propertyToCopy => propertyToCopy is IMutablePhenomenonQualityKind mutable ? scope.CopyOrReturnExistingCopy(propertyToCopy, mutable.CopyToIImmutablePhenomenonQualityKind) : scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutablePhenomenonQualityKind).InvalidOperationWhenNull().CopyToIImmutablePhenomenonQualityKind)).ToList());
				var newsupportsFunctionalBlock = new ReadOnlyCollection<IImmutableFunctionalBlock>(copyFrom.SupportsFunctionalBlock.Select(propertyToCopy => propertyToCopy is IMutableFunctionalBlock mutable ? scope.CopyOrReturnExistingCopy(propertyToCopy, mutable.CopyToIImmutableFunctionalBlock) : scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableFunctionalBlock).InvalidOperationWhenNull().CopyToIImmutableFunctionalBlock)).ToList());
				returnValue._additionalProperties = newadditionalproperties;
				returnValue._iri = newiri;
				returnValue.AssignedTrade = newassignedTrade;
				returnValue.Comment = newcomment;
				returnValue.Description = newdescription;
				returnValue.Firmware = newfirmware;
				returnValue.Hardware = newhardware;
				returnValue.IndividualAddress = newindividualAddress;
				returnValue.InstallationHints = newinstallationHints;
				returnValue.LastDownloaded = newlastDownloaded;
				returnValue.LastModified = newlastModified;
				returnValue.SerialNumber = newserialNumber;
				returnValue.State = newstate;
				returnValue.Title = newtitle;
				returnValue.ActsOnPhenomenonQualityKind = newactsOnPhenomenonQualityKind;
				returnValue.AdjustsEquipmentQualityKind = newadjustsEquipmentQualityKind;
				returnValue.ContainsAsset = newcontainsAsset;
				returnValue.HasChannel = newhasChannel;
				returnValue.HasPart = newhasPart;
				returnValue.HasProduct = newhasProduct;
				returnValue.HasProxy = newhasProxy;
				returnValue.HasQualityKind = newhasQualityKind;
				returnValue.Hosts = newhosts;
				returnValue.IsEquipmentOf = newisEquipmentOf;
				returnValue.MeasuresEquipmentQualityKind = newmeasuresEquipmentQualityKind;
				returnValue.ObservesPhenomenonQualityKind = newobservesPhenomenonQualityKind;
				returnValue.SupportsFunctionalBlock = newsupportsFunctionalBlock;
                return returnValue;
            }
        }
    }
}
