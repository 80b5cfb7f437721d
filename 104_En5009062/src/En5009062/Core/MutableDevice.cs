/*
 * Holds the editable form of a device record whose properties are mapped to RDF predicates through
 * Iri and LiteralType attributes, and converts it to and from an immutable counterpart. Each
 * property is a private field behind a public read-write property, plus an explicit read-side
 * getter. The read-side list getters hand out fresh snapshots, so callers of the read-side
 * interfaces cannot change the stored lists. Copying runs inside a CopyToEntityScope: the new
 * device is registered with the scope first, and every related object is then copied through
 * CopyOrReturnExistingCopy. Every explicit CopyTo method on the inherited interfaces calls
 * CopyToIMutableDevice or CopyToIImmutableDevice.
 */
using Cyteza.Kim.Common;
using Cyteza.Kim.Common.TaggedString.Interfaces;
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Kim.Predefined;
using Cyteza.Kim.Kim.Predefined.Owl;
using Ontology.Cyteza;
using System;
using System.Collections.Generic;
using System.Linq;
using VDS.RDF;
using IImmutableDevice = global::En5009062.Core.IImmutableDevice;
using IMutableDevice =  global::En5009062.Core.IMutableDevice;

namespace En5009062.Core
{
    
     
    /// <summary>
    /// The Iri attribute ties the class to an ontology class term, as the Iri attributes on each
    /// property tie it to a predicate. The explicit members below show that the class also
    /// implements the read-side device, equipment, asset and thing interfaces and their mutable
    /// forms, each of which gets its own explicit getter or copy method.
    /// </summary>
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#Device")]
    public class MutableDevice: UniqueKimInstance, IMutableDevice
    {
        
        /// <summary>
        /// Extra (property, value) pairs kept beside the typed properties, with dotNetRDF INode
        /// values; the public property drops the tuple element names but keeps the same layout.
        /// </summary>
        private System.Collections.Generic.IList<(string property, INode value)> additionalproperties;
       
        /// <summary>
        /// List-valued properties and the two identifier-like strings read their field through
        /// Required with a null first argument and a number, while optional scalars such as
        /// AssignedTrade return the field directly. Setters store whatever they are given,
        /// including null, without calling Required.
        /// </summary>
        [Order(146)]
        [Iri("http://iot.cyteza.org/_additionalProperties")]
        public System.Collections.Generic.IList<(string, INode)> _additionalProperties { get => additionalproperties.Required(null, 150); set => additionalproperties = value; }
        /// <summary>
        /// Each call builds a new List from the current contents, so the result is a snapshot:
        /// later changes to _additionalProperties do not show in it, and it shares the INode
        /// objects rather than cloning them.
        /// </summary>
        IReadOnlyCollection<(string, INode)> IThing._additionalProperties => new List<(string property, INode value)>(this._additionalProperties);
        
        /// <summary>
        /// _iri is one of only two string properties read through Required; IndividualAddress is
        /// the other.
        /// </summary>
        private string iri;
       
        [Order(158)]
        [Iri("http://iot.cyteza.org/_iri")]
        public string _iri { get => iri.Required(null, 162); set => iri = value; }
        /// <summary>
        /// Scalar read-side getters return the stored value itself, because a string cannot be
        /// changed through the read-side interface; only the list getters need a snapshot.
        /// </summary>
        string IThing._iri => this._iri;
        
        /// <summary>
        /// No Required wrapper on this property, so an unset trade simply reads back as null.
        /// </summary>
        private string assignedTrade;
        
        [Order(170)]
        [Iri("http://schema.cyteza.org/2020/ontology/mac#assignedTrade")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public string AssignedTrade { get => assignedTrade; set => assignedTrade = value; }
        string IDevice.AssignedTrade => this.AssignedTrade;
        
        private System.Collections.Generic.IList<string> comment;
       
        /// <summary>
        /// Comment holds plain strings typed as XML Schema strings, whereas Description and Title
        /// hold language-tagged strings typed as generic RDF literals.
        /// </summary>
        [Order(183)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#comment")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public System.Collections.Generic.IList<string> Comment { get => comment.Required(null, 188); set => comment = value; }
        IReadOnlyCollection<string> IDevice.Comment => new List<string>(this.Comment);
        
        private System.Collections.Generic.IList<ILanguageTaggedString> description;
       
        /// <summary>
        /// Typed as a generic RDF literal rather than a plain string because each entry is an
        /// ILanguageTaggedString carrying its own language tag.
        /// </summary>
        [Order(196)]
        [Iri("http://purl.org/dc/terms/description")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public System.Collections.Generic.IList<ILanguageTaggedString> Description { get => description.Required(null, 201); set => description = value; }
        IReadOnlyCollection<ILanguageTaggedString> IThing.Description => new List<ILanguageTaggedString>(this.Description);
        
        private string firmware;
        
        [Order(209)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#firmware")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public string Firmware { get => firmware; set => firmware = value; }
        string IDevice.Firmware => this.Firmware;
        
        private string hardware;
        
        [Order(222)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#hardware")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public string Hardware { get => hardware; set => hardware = value; }
        string IDevice.Hardware => this.Hardware;
        
        private string individualAddress;
       
        /// <summary>
        /// IndividualAddress goes through Required like the lists, unlike the other optional scalar
        /// strings around it such as Firmware, Hardware and InstallationHints.
        /// </summary>
        [Order(235)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#individualAddress")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public string IndividualAddress { get => individualAddress.Required(null, 240); set => individualAddress = value; }
        string IDevice.IndividualAddress => this.IndividualAddress;
        
        private string installationHints;
        
        [Order(248)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#installationHints")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public string InstallationHints { get => installationHints; set => installationHints = value; }
        string IDevice.InstallationHints => this.InstallationHints;
        
        private System.DateTime? lastDownloaded;
        
        /// <summary>
        /// LastDownloaded and LastModified are nullable and typed as XML Schema dateTime; null
        /// means no value, and both copy methods carry them over as plain values.
        /// </summary>
        [Order(261)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#lastDownloaded")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#dateTime")]
        public System.DateTime? LastDownloaded { get => lastDownloaded; set => lastDownloaded = value; }
        System.DateTime? IDevice.LastDownloaded => this.LastDownloaded;
        
        private System.DateTime? lastModified;
        
        [Order(274)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#lastModified")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#dateTime")]
        public System.DateTime? LastModified { get => lastModified; set => lastModified = value; }
        System.DateTime? IDevice.LastModified => this.LastModified;
        
        private string serialNumber;
        
        [Order(287)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#serialNumber")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public string SerialNumber { get => serialNumber; set => serialNumber = value; }
        string IDevice.SerialNumber => this.SerialNumber;
        
        private string state;
        
        [Order(300)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#state")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public string State { get => state; set => state = value; }
        string IDevice.State => this.State;
        
        private System.Collections.Generic.IList<ILanguageTaggedString> title;
       
        /// <summary>
        /// Title follows the same pattern as Description: a Required list of language-tagged
        /// strings exposed to readers as a snapshot.
        /// </summary>
        [Order(313)]
        [Iri("http://purl.org/dc/terms/title")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public System.Collections.Generic.IList<ILanguageTaggedString> Title { get => title.Required(null, 318); set => title = value; }
        IReadOnlyCollection<ILanguageTaggedString> IThing.Title => new List<ILanguageTaggedString>(this.Title);
        
        private System.Collections.Generic.IList<En5009062.Tag.IPhenomenonQualityKind> actsOnPhenomenonQualityKind;
       
        /// <summary>
        /// From here on the properties hold other model objects rather than literals, so they carry
        /// an Iri attribute but no LiteralType, and the copy methods copy their elements through
        /// the scope instead of sharing them.
        /// </summary>
        [Order(326)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#actsOnPhenomenonQualityKind")]
        public System.Collections.Generic.IList<En5009062.Tag.IPhenomenonQualityKind> ActsOnPhenomenonQualityKind { get => actsOnPhenomenonQualityKind.Required(null, 330); set => actsOnPhenomenonQualityKind = value; }
        /// <summary>
        /// The snapshot list is new, but its elements are the same objects stored in
        /// ActsOnPhenomenonQualityKind, so a caller can still reach and change a mutable element
        /// through it.
        /// </summary>
        IReadOnlyCollection<En5009062.Tag.IPhenomenonQualityKind> IEquipment.ActsOnPhenomenonQualityKind => new List<En5009062.Tag.IPhenomenonQualityKind>(this.ActsOnPhenomenonQualityKind);
        
        private System.Collections.Generic.IList<En5009062.Tag.IEquipmentQualityKind> adjustsEquipmentQualityKind;
       
        [Order(338)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#adjustsEquipmentQualityKind")]
        public System.Collections.Generic.IList<En5009062.Tag.IEquipmentQualityKind> AdjustsEquipmentQualityKind { get => adjustsEquipmentQualityKind.Required(null, 342); set => adjustsEquipmentQualityKind = value; }
        IReadOnlyCollection<En5009062.Tag.IEquipmentQualityKind> IEquipment.AdjustsEquipmentQualityKind => new List<En5009062.Tag.IEquipmentQualityKind>(this.AdjustsEquipmentQualityKind);
        
        private System.Collections.Generic.IList<IAsset> containsAsset;
       
        [Order(350)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#containsAsset")]
        public System.Collections.Generic.IList<IAsset> ContainsAsset { get => containsAsset.Required(null, 354); set => containsAsset = value; }
        /// <summary>
        /// ContainsAsset is typed on IAsset, and this class is itself an asset, so devices can
        /// appear in this list.
        /// </summary>
        IReadOnlyCollection<IAsset> IAsset.ContainsAsset => new List<IAsset>(this.ContainsAsset);
        
        private System.Collections.Generic.IList<IChannel> hasChannel;
       
        [Order(362)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#hasChannel")]
        public System.Collections.Generic.IList<IChannel> HasChannel { get => hasChannel.Required(null, 366); set => hasChannel = value; }
        IReadOnlyCollection<IChannel> IDevice.HasChannel => new List<IChannel>(this.HasChannel);
        
        private System.Collections.Generic.IList<IEquipment> hasPart;
       
        [Order(374)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#hasPart")]
        public System.Collections.Generic.IList<IEquipment> HasPart { get => hasPart.Required(null, 378); set => hasPart = value; }
        /// <summary>
        /// HasPart is typed on IEquipment; a MutableDevice can be an element here, because the
        /// explicit IMutableEquipment members show the class is equipment.
        /// </summary>
        IReadOnlyCollection<IEquipment> IEquipment.HasPart => new List<IEquipment>(this.HasPart);
        
        private IProduct hasProduct;
        
        /// <summary>
        /// HasProduct is the only single-valued relation and is optional: its getter has no
        /// Required wrapper, and both copy methods map a null product to null.
        /// </summary>
        [Order(386)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#hasProduct")]
        public IProduct HasProduct { get => hasProduct; set => hasProduct = value; }
        IProduct IEquipment.HasProduct => this.HasProduct;
        
        private System.Collections.Generic.IList<IGateway> hasProxy;
       
        [Order(398)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#hasProxy")]
        public System.Collections.Generic.IList<IGateway> HasProxy { get => hasProxy.Required(null, 402); set => hasProxy = value; }
        /// <summary>
        /// HasProxy holds gateways; like the other relation lists it is Required on read and
        /// exposed as a fresh snapshot on the IDevice side.
        /// </summary>
        IReadOnlyCollection<IGateway> IDevice.HasProxy => new List<IGateway>(this.HasProxy);
        
        private System.Collections.Generic.IList<En5009062.Tag.IQualityKind> hasQualityKind;
       
        [Order(410)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#hasQualityKind")]
        public System.Collections.Generic.IList<En5009062.Tag.IQualityKind> HasQualityKind { get => hasQualityKind.Required(null, 414); set => hasQualityKind = value; }
        IReadOnlyCollection<En5009062.Tag.IQualityKind> IEquipment.HasQualityKind => new List<En5009062.Tag.IQualityKind>(this.HasQualityKind);
        
        private System.Collections.Generic.IList<IApplicationProgram> hosts;
       
        [Order(422)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#hosts")]
        public System.Collections.Generic.IList<IApplicationProgram> Hosts { get => hosts.Required(null, 426); set => hosts = value; }
        IReadOnlyCollection<IApplicationProgram> IDevice.Hosts => new List<IApplicationProgram>(this.Hosts);
        
        private System.Collections.Generic.IList<En5009062.Loc.ILocation> isEquipmentOf;
       
        [Order(434)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#isEquipmentOf")]
        public System.Collections.Generic.IList<En5009062.Loc.ILocation> IsEquipmentOf { get => isEquipmentOf.Required(null, 438); set => isEquipmentOf = value; }
        IReadOnlyCollection<En5009062.Loc.ILocation> IEquipment.IsEquipmentOf => new List<En5009062.Loc.ILocation>(this.IsEquipmentOf);
        
        private System.Collections.Generic.IList<En5009062.Tag.IEquipmentQualityKind> measuresEquipmentQualityKind;
       
        [Order(446)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#measuresEquipmentQualityKind")]
        public System.Collections.Generic.IList<En5009062.Tag.IEquipmentQualityKind> MeasuresEquipmentQualityKind { get => measuresEquipmentQualityKind.Required(null, 450); set => measuresEquipmentQualityKind = value; }
        IReadOnlyCollection<En5009062.Tag.IEquipmentQualityKind> IEquipment.MeasuresEquipmentQualityKind => new List<En5009062.Tag.IEquipmentQualityKind>(this.MeasuresEquipmentQualityKind);
        
        private System.Collections.Generic.IList<En5009062.Tag.IPhenomenonQualityKind> observesPhenomenonQualityKind;
       
        [Order(458)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#observesPhenomenonQualityKind")]
        public System.Collections.Generic.IList<En5009062.Tag.IPhenomenonQualityKind> ObservesPhenomenonQualityKind { get => observesPhenomenonQualityKind.Required(null, 462); set => observesPhenomenonQualityKind = value; }
        IReadOnlyCollection<En5009062.Tag.IPhenomenonQualityKind> IEquipment.ObservesPhenomenonQualityKind => new List<En5009062.Tag.IPhenomenonQualityKind>(this.ObservesPhenomenonQualityKind);
        
        private System.Collections.Generic.IList<IFunctionalBlock> supportsFunctionalBlock;
       
        [Order(470)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#supportsFunctionalBlock")]
        public System.Collections.Generic.IList<IFunctionalBlock> SupportsFunctionalBlock { get => supportsFunctionalBlock.Required(null, 474); set => supportsFunctionalBlock = value; }
        /// <summary>
        /// Every read-side list getter follows this shape, so each call allocates a new List; code
        /// that reads the same collection repeatedly can keep one result instead of calling again.
        /// </summary>
        IReadOnlyCollection<IFunctionalBlock> IDevice.SupportsFunctionalBlock => new List<IFunctionalBlock>(this.SupportsFunctionalBlock);
        
        /// <summary>
        /// Assigns each field directly, bypassing the setters and Required, so null lists are
        /// accepted here and only reach Required when the matching getter first runs. Lists are
        /// stored by reference, so the caller and the device share them until one side replaces the
        /// list. Parameters follow the property declaration order.
        /// </summary>
        public MutableDevice(System.Collections.Generic.IList<(string property, INode value)> additionalproperties, string iri, string assignedTrade, System.Collections.Generic.IList<string> comment, System.Collections.Generic.IList<ILanguageTaggedString> description, string firmware, string hardware, string individualAddress, string installationHints, System.DateTime? lastDownloaded, System.DateTime? lastModified, string serialNumber, string state, System.Collections.Generic.IList<ILanguageTaggedString> title, System.Collections.Generic.IList<En5009062.Tag.IPhenomenonQualityKind> actsOnPhenomenonQualityKind, System.Collections.Generic.IList<En5009062.Tag.IEquipmentQualityKind> adjustsEquipmentQualityKind, System.Collections.Generic.IList<IAsset> containsAsset, System.Collections.Generic.IList<IChannel> hasChannel, System.Collections.Generic.IList<IEquipment> hasPart, IProduct hasProduct, System.Collections.Generic.IList<IGateway> hasProxy, System.Collections.Generic.IList<En5009062.Tag.IQualityKind> hasQualityKind, System.Collections.Generic.IList<IApplicationProgram> hosts, System.Collections.Generic.IList<En5009062.Loc.ILocation> isEquipmentOf, System.Collections.Generic.IList<En5009062.Tag.IEquipmentQualityKind> measuresEquipmentQualityKind, System.Collections.Generic.IList<En5009062.Tag.IPhenomenonQualityKind> observesPhenomenonQualityKind, System.Collections.Generic.IList<IFunctionalBlock> supportsFunctionalBlock) 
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
            // HasProduct is the only relation stored without a list, so a null here is a valid
            // absent product rather than a missing list.
            this.hasProduct = hasProduct;
            this.hasProxy = hasProxy;
            this.hasQualityKind = hasQualityKind;
            this.hosts = hosts;
            this.isEquipmentOf = isEquipmentOf;
            this.measuresEquipmentQualityKind = measuresEquipmentQualityKind;
            this.observesPhenomenonQualityKind = observesPhenomenonQualityKind;
            this.supportsFunctionalBlock = supportsFunctionalBlock;
        }
        
        /// <summary>
        /// Leaves every field at its default, null for lists and strings. It is private, so only
        /// this class can call it; the two copy methods use it and set every property before
        /// returning.
        /// </summary>
        private MutableDevice()
        {
        }
        
        /// <summary>
        /// Creates the current instance as a deep mutable copy as instance of  <see cref="IMutableDevice"/>.
        /// </summary>
        /// <returns>Returns the current instance as a deep mutable copy.</returns>
        public IMutableDevice CopyToIMutableDevice()
        {
            // propertyToCopy names this instance; inside each Select lambda below, a parameter
            // with the same name refers to the list element instead.
            MutableDevice propertyToCopy = this;
            // The target is created before the scope opens so that it can be registered before any
            // related object is copied.
            MutableDevice mutableDevice = new MutableDevice();
            // The using block disposes the scope whether the method returns or throws. The same
            // scope is captured by every lambda below, and each Select is fully enumerated
            // (ToList, then the List constructor) before the block ends, so all nested copies run
            // while the scope is open.
            using (CopyToEntityScope scope = CopyToEntityScope.GetOrCreateScope())
            {
                // Registers this original with its still-empty copy before any relation is read,
                // so the pairing is already in the scope when the first nested
                // CopyOrReturnExistingCopy call runs.
                scope.RegisterCopy(propertyToCopy, mutableDevice);
                // A new list of the same tuples: adding or removing pairs on the copy leaves the
                // original untouched, but both lists share the INode values. The read goes through
                // the Required getter, as do all list reads below.
                var additionalProperties = new System.Collections.Generic.List<(string property, INode value)>(propertyToCopy._additionalProperties);
             	
                // Strings and nullable DateTime values are taken as they are; strings cannot be
                // changed in place and DateTime? is a value type, so no further copying is needed.
                var CopyOfiri = propertyToCopy._iri;
             	
                var CopyOfassignedTrade = propertyToCopy.AssignedTrade;
             	
                // Literal lists get a new List with the same elements; for Description and Title
                // this means the ILanguageTaggedString entries are shared with the source, not
                // copied.
                var CopyOfcomment = new System.Collections.Generic.List<string>(propertyToCopy.Comment);
             	
                var CopyOfdescription = new System.Collections.Generic.List<ILanguageTaggedString>(propertyToCopy.Description);
             	
                var CopyOffirmware = propertyToCopy.Firmware;
             	
                var CopyOfhardware = propertyToCopy.Hardware;
             	
                var CopyOfindividualAddress = propertyToCopy.IndividualAddress;
             	
                var CopyOfinstallationHints = propertyToCopy.InstallationHints;
             	
                var CopyOflastDownloaded = propertyToCopy.LastDownloaded;
             	
                var CopyOflastModified = propertyToCopy.LastModified;
             	
                var CopyOfserialNumber = propertyToCopy.SerialNumber;
             	
                var CopyOfstate = propertyToCopy.State;
             	
                var CopyOftitle = new System.Collections.Generic.List<ILanguageTaggedString>(propertyToCopy.Title);
             	
                // For each element: a mutable element hands its own
                // CopyToIMutablePhenomenonQualityKind to the scope. Any other element is cast to
                // the immutable interface, and one that is neither reaches
                // InvalidOperationWhenNull as null. In both branches the original element is the
                // key, and the copy method is passed as a delegate bound to that element, so it
                // runs only if CopyOrReturnExistingCopy invokes it.
                var CopyOfactsOnPhenomenonQualityKind = new System.Collections.Generic.List<En5009062.Tag.IPhenomenonQualityKind>(propertyToCopy.ActsOnPhenomenonQualityKind.Select(propertyToCopy => propertyToCopy is En5009062.Tag.IMutablePhenomenonQualityKind copyableObject ? scope.CopyOrReturnExistingCopy(propertyToCopy, copyableObject.CopyToIMutablePhenomenonQualityKind) : scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as En5009062.Tag.IImmutablePhenomenonQualityKind).InvalidOperationWhenNull(null, 535).CopyToIMutablePhenomenonQualityKind)).ToList());
             	
                // AdjustsEquipmentQualityKind and MeasuresEquipmentQualityKind share an element
                // type, so an object in both lists is passed to the scope twice with the same
                // original as the key.
                var CopyOfadjustsEquipmentQualityKind = new System.Collections.Generic.List<En5009062.Tag.IEquipmentQualityKind>(propertyToCopy.AdjustsEquipmentQualityKind.Select(propertyToCopy => propertyToCopy is En5009062.Tag.IMutableEquipmentQualityKind copyableObject ? scope.CopyOrReturnExistingCopy(propertyToCopy, copyableObject.CopyToIMutableEquipmentQualityKind) : scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as En5009062.Tag.IImmutableEquipmentQualityKind).InvalidOperationWhenNull(null, 543).CopyToIMutableEquipmentQualityKind)).ToList());
             	
                // A MutableDevice in ContainsAsset takes the first branch; its CopyToIMutableAsset
                // is implemented below as CopyToIMutableDevice, so copying it calls
                // GetOrCreateScope again while this scope is still open.
                var CopyOfcontainsAsset = new System.Collections.Generic.List<IAsset>(propertyToCopy.ContainsAsset.Select(propertyToCopy => propertyToCopy is IMutableAsset copyableObject ? scope.CopyOrReturnExistingCopy(propertyToCopy, copyableObject.CopyToIMutableAsset) : scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableAsset).InvalidOperationWhenNull(null, 551).CopyToIMutableAsset)).ToList());
             	
                var CopyOfhasChannel = new System.Collections.Generic.List<IChannel>(propertyToCopy.HasChannel.Select(propertyToCopy => propertyToCopy is IMutableChannel copyableObject ? scope.CopyOrReturnExistingCopy(propertyToCopy, copyableObject.CopyToIMutableChannel) : scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableChannel).InvalidOperationWhenNull(null, 559).CopyToIMutableChannel)).ToList());
             	
                // Parts go the same way: a MutableDevice part reaches CopyToIMutableDevice through
                // its explicit IMutableEquipment.CopyToIMutableEquipment.
                var CopyOfhasPart = new System.Collections.Generic.List<IEquipment>(propertyToCopy.HasPart.Select(propertyToCopy => propertyToCopy is IMutableEquipment copyableObject ? scope.CopyOrReturnExistingCopy(propertyToCopy, copyableObject.CopyToIMutableEquipment) : scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableEquipment).InvalidOperationWhenNull(null, 567).CopyToIMutableEquipment)).ToList());

                // A switch expression takes the place of Select because HasProduct is a single
                // value. A mutable product copies itself, any other non-null value is cast to
                // IImmutableProduct first, and null stays null without touching the scope. The
                // IMutableProduct arm must precede 'not null', which would otherwise also match
                // mutable products.
                IProduct CopyOfhasProduct = propertyToCopy.HasProduct switch { IMutableProduct copyableObject => scope.CopyOrReturnExistingCopy(propertyToCopy.HasProduct, copyableObject.CopyToIMutableProduct), not null => scope.CopyOrReturnExistingCopy(propertyToCopy.HasProduct, (propertyToCopy.HasProduct as IImmutableProduct).InvalidOperationWhenNull(null, 576).CopyToIMutableProduct), null => null };
             		
                // Gateways use the same mutable-or-immutable test as the other relation lists,
                // keyed by the original gateway.
                var CopyOfhasProxy = new System.Collections.Generic.List<IGateway>(propertyToCopy.HasProxy.Select(propertyToCopy => propertyToCopy is IMutableGateway copyableObject ? scope.CopyOrReturnExistingCopy(propertyToCopy, copyableObject.CopyToIMutableGateway) : scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableGateway).InvalidOperationWhenNull(null, 582).CopyToIMutableGateway)).ToList());
             	
                var CopyOfhasQualityKind = new System.Collections.Generic.List<En5009062.Tag.IQualityKind>(propertyToCopy.HasQualityKind.Select(propertyToCopy => propertyToCopy is En5009062.Tag.IMutableQualityKind copyableObject ? scope.CopyOrReturnExistingCopy(propertyToCopy, copyableObject.CopyToIMutableQualityKind) : scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as En5009062.Tag.IImmutableQualityKind).InvalidOperationWhenNull(null, 590).CopyToIMutableQualityKind)).ToList());
             	
                var CopyOfhosts = new System.Collections.Generic.List<IApplicationProgram>(propertyToCopy.Hosts.Select(propertyToCopy => propertyToCopy is IMutableApplicationProgram copyableObject ? scope.CopyOrReturnExistingCopy(propertyToCopy, copyableObject.CopyToIMutableApplicationProgram) : scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableApplicationProgram).InvalidOperationWhenNull(null, 598).CopyToIMutableApplicationProgram)).ToList());
             	
                // Locations are copied as well, so the new device refers to copied locations, not
                // to the source's location objects.
                var CopyOfisEquipmentOf = new System.Collections.Generic.List<En5009062.Loc.ILocation>(propertyToCopy.IsEquipmentOf.Select(propertyToCopy => propertyToCopy is En5009062.Loc.IMutableLocation copyableObject ? scope.CopyOrReturnExistingCopy(propertyToCopy, copyableObject.CopyToIMutableLocation) : scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as En5009062.Loc.IImmutableLocation).InvalidOperationWhenNull(null, 606).CopyToIMutableLocation)).ToList());
             	
                var CopyOfmeasuresEquipmentQualityKind = new System.Collections.Generic.List<En5009062.Tag.IEquipmentQualityKind>(propertyToCopy.MeasuresEquipmentQualityKind.Select(propertyToCopy => propertyToCopy is En5009062.Tag.IMutableEquipmentQualityKind copyableObject ? scope.CopyOrReturnExistingCopy(propertyToCopy, copyableObject.CopyToIMutableEquipmentQualityKind) : scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as En5009062.Tag.IImmutableEquipmentQualityKind).InvalidOperationWhenNull(null, 614).CopyToIMutableEquipmentQualityKind)).ToList());
             	
                var CopyOfobservesPhenomenonQualityKind = new System.Collections.Generic.List<En5009062.Tag.IPhenomenonQualityKind>(propertyToCopy.ObservesPhenomenonQualityKind.Select(propertyToCopy => propertyToCopy is En5009062.Tag.IMutablePhenomenonQualityKind copyableObject ? scope.CopyOrReturnExistingCopy(propertyToCopy, copyableObject.CopyToIMutablePhenomenonQualityKind) : scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as En5009062.Tag.IImmutablePhenomenonQualityKind).InvalidOperationWhenNull(null, 622).CopyToIMutablePhenomenonQualityKind)).ToList());
             	
                // After this line every relation list of the copy holds whatever
                // CopyOrReturnExistingCopy returned for each element, in the source order.
                var CopyOfsupportsFunctionalBlock = new System.Collections.Generic.List<IFunctionalBlock>(propertyToCopy.SupportsFunctionalBlock.Select(propertyToCopy => propertyToCopy is IMutableFunctionalBlock copyableObject ? scope.CopyOrReturnExistingCopy(propertyToCopy, copyableObject.CopyToIMutableFunctionalBlock) : scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableFunctionalBlock).InvalidOperationWhenNull(null, 630).CopyToIMutableFunctionalBlock)).ToList());
                
                // All values are computed first and assigned only afterwards, through the public
                // setters. The setters do no checks, so a null taken from an optional source
                // property is stored as it is.
                mutableDevice._additionalProperties = additionalProperties;
                mutableDevice._iri = CopyOfiri;
                mutableDevice.AssignedTrade = CopyOfassignedTrade;
                mutableDevice.Comment = CopyOfcomment;
                mutableDevice.Description = CopyOfdescription;
                mutableDevice.Firmware = CopyOffirmware;
                mutableDevice.Hardware = CopyOfhardware;
                mutableDevice.IndividualAddress = CopyOfindividualAddress;
                mutableDevice.InstallationHints = CopyOfinstallationHints;
                mutableDevice.LastDownloaded = CopyOflastDownloaded;
                mutableDevice.LastModified = CopyOflastModified;
                mutableDevice.SerialNumber = CopyOfserialNumber;
                mutableDevice.State = CopyOfstate;
                mutableDevice.Title = CopyOftitle;
                mutableDevice.ActsOnPhenomenonQualityKind = CopyOfactsOnPhenomenonQualityKind;
                mutableDevice.AdjustsEquipmentQualityKind = CopyOfadjustsEquipmentQualityKind;
                mutableDevice.ContainsAsset = CopyOfcontainsAsset;
                mutableDevice.HasChannel = CopyOfhasChannel;
                mutableDevice.HasPart = CopyOfhasPart;
                // May be null; this is the only relation assigned without a list.
                mutableDevice.HasProduct = CopyOfhasProduct;
                mutableDevice.HasProxy = CopyOfhasProxy;
                mutableDevice.HasQualityKind = CopyOfhasQualityKind;
                mutableDevice.Hosts = CopyOfhosts;
                mutableDevice.IsEquipmentOf = CopyOfisEquipmentOf;
                mutableDevice.MeasuresEquipmentQualityKind = CopyOfmeasuresEquipmentQualityKind;
                mutableDevice.ObservesPhenomenonQualityKind = CopyOfobservesPhenomenonQualityKind;
                mutableDevice.SupportsFunctionalBlock = CopyOfsupportsFunctionalBlock;
                // Returns the object that was registered at the start, now filled in. Any code
                // that got it from the scope during the nested copies saw it before these
                // properties were set.
                return mutableDevice;
            }
        }
        
        /// <summary>
        /// Creates the current instance as a deep immutable copy as instance of  <see cref="IImmutableDevice"/>.
        /// </summary>
        /// <returns>Returns the current instance as a deep immutable copy.</returns> 
        public IImmutableDevice CopyToIImmutableDevice()
        {
            // The conversion to the immutable form is done by ImmutableDevice; this method only
            // passes itself as the mutable source and opens no scope of its own.
            return En5009062.Core.ImmutableDevice.CopyFromIMutableDevice(this);
        }
        
        /// <inheritdoc>
        /// Creates the current instance as a deep immutable copy as instance of  <see cref="IImmutableEquipment"/>.
        /// </inheritdoc>
        /// <returns>Returns the current instance as a deep immutable copy.</returns> 
        IImmutableEquipment IMutableEquipment.CopyToIImmutableEquipment()
        {
            // An equipment-level request is answered with the full immutable device, returned
            // through its IImmutableEquipment view.
            return this.CopyToIImmutableDevice();
        }
        
        /// <inheritdoc>
        /// Creates the current instance as a deep mutable copy as instance of  <see cref="IMutableEquipment"/>.
        /// </inheritdoc>
        /// <returns>Returns the current instance as a deep mutable copy.</returns> 
        IMutableEquipment IMutableEquipment.CopyToIMutableEquipment()
        {
            // A mutable equipment copy is the full device copy, so code that copies a parts list
            // gets devices back as devices.
            return this.CopyToIMutableDevice();
        }
        
        /// <inheritdoc>
        /// Creates the current instance as a deep immutable copy as instance of  <see cref="IImmutableAsset"/>.
        /// </inheritdoc>
        /// <returns>Returns the current instance as a deep immutable copy.</returns> 
        IImmutableAsset IMutableAsset.CopyToIImmutableAsset()
        {
            // The asset-level immutable copy also goes through CopyToIImmutableDevice, so it keeps
            // every device property, not just the asset ones.
            return this.CopyToIImmutableDevice();
        }
        
        /// <inheritdoc>
        /// Creates the current instance as a deep mutable copy as instance of  <see cref="IMutableAsset"/>.
        /// </inheritdoc>
        /// <returns>Returns the current instance as a deep mutable copy.</returns> 
        IMutableAsset IMutableAsset.CopyToIMutableAsset()
        {
            // This is the path that CopyToIMutableDevice reaches when a MutableDevice appears in
            // another object's ContainsAsset list.
            return this.CopyToIMutableDevice();
        }
        
        /// <inheritdoc>
        /// Creates the current instance as a deep immutable copy as instance of  <see cref="IImmutableThing"/>.
        /// </inheritdoc>
        /// <returns>Returns the current instance as a deep immutable copy.</returns> 
        IImmutableThing IMutableThing.CopyToIImmutableThing()
        {
            // Thing-level requests return the full device as well; the narrower static type hides
            // the device members but not the object's type.
            return this.CopyToIImmutableDevice();
        }
        
        /// <inheritdoc>
        /// Creates the current instance as a deep mutable copy as instance of  <see cref="IMutableThing"/>.
        /// </inheritdoc>
        /// <returns>Returns the current instance as a deep mutable copy.</returns> 
        IMutableThing IMutableThing.CopyToIMutableThing()
        {
            // Mutable thing copy, delegated to the device copy like the other explicit methods.
            return this.CopyToIMutableDevice();
        }
        
        /// <inheritdoc>
        /// Creates the current instance as a deep immutable copy as instance of  <see cref="Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing"/>.
        /// </inheritdoc>
        /// <returns>Returns the current instance as a deep immutable copy.</returns> 
        Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing Cyteza.Kim.Kim.Predefined.Owl.IMutableThing.CopyToIImmutableThing()
        {
            // The Owl IMutableThing is a different interface from the IMutableThing above, since
            // both are implemented explicitly in one class, so it needs its own fully qualified
            // pair of methods.
            return this.CopyToIImmutableDevice();
        }
        
        /// <inheritdoc>
        /// Creates the current instance as a deep mutable copy as instance of  <see cref="Cyteza.Kim.Kim.Predefined.Owl.IMutableThing"/>.
        /// </inheritdoc>
        /// <returns>Returns the current instance as a deep mutable copy.</returns> 
        Cyteza.Kim.Kim.Predefined.Owl.IMutableThing Cyteza.Kim.Kim.Predefined.Owl.IMutableThing.CopyToIMutableThing()
        {
            // Owl-level mutable copy, again delegated to CopyToIMutableDevice.
            return this.CopyToIMutableDevice();
        }
        
        /// <inheritdoc>
        /// Creates the current instance as a deep immutable copy as instance of  <see cref="Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity"/>.
        /// </inheritdoc>
        /// <returns>Returns the current instance as a deep immutable copy.</returns> 
        Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity.CopyToImmutableEntity()
        {
            // Entry point for code that only knows the generic code-generated entity interface; it
            // still yields an immutable device.
            return this.CopyToIImmutableDevice();
        }
        
        /// <inheritdoc>
        /// Creates the current instance as a deep mutable copy as instance of  <see cref="Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity"/>.
        /// </inheritdoc>
        /// <returns>Returns the current instance as a deep mutable copy.</returns> 
        Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity.CopyToMutableEntity()
        {
            // Generic mutable-entity copy; the result is a MutableDevice built by
            // CopyToIMutableDevice.
            return this.CopyToIMutableDevice();
        }
            /// <summary>
            /// Builds a mutable device from an immutable one in the same steps as
            /// CopyToIMutableDevice, but without type tests. The element types of the immutable
            /// interface expose their CopyToIMutable methods directly, so each element is copied
            /// with no cast and no InvalidOperationWhenNull.
            /// </summary>
            internal static IMutableDevice CopyFromIImmutableDevice(IImmutableDevice copyFrom)
        {
            // Follows the same order as the instance copy: create, open the scope, register, copy
            // everything, then assign.
            MutableDevice copyTo = new MutableDevice();
            using (CopyToEntityScope scope = CopyToEntityScope.GetOrCreateScope())
            {
                // The immutable source, not a mutable object, is the key registered for the new
                // copy.
                scope.RegisterCopy(copyFrom, copyTo);
                // Reads here go through IImmutableDevice, not this class's Required getters. The
                // List constructor throws ArgumentNullException if a list getter returns null, so
                // such a failure would surface at this point.
                var additionalProperties = new System.Collections.Generic.List<(string property, INode value)>(copyFrom._additionalProperties);
             	
                var CopyOfiri = copyFrom._iri;
             	
                var CopyOfassignedTrade = copyFrom.AssignedTrade;
             	
                // Plain string and tagged-string lists are copied into new lists; their elements
                // are shared with the immutable source.
                var CopyOfcomment = new System.Collections.Generic.List<string>(copyFrom.Comment);
             	
                var CopyOfdescription = new System.Collections.Generic.List<ILanguageTaggedString>(copyFrom.Description);
             	
                var CopyOffirmware = copyFrom.Firmware;
             	
                var CopyOfhardware = copyFrom.Hardware;
             	
                var CopyOfindividualAddress = copyFrom.IndividualAddress;
             	
                var CopyOfinstallationHints = copyFrom.InstallationHints;
             	
                var CopyOflastDownloaded = copyFrom.LastDownloaded;
             	
                var CopyOflastModified = copyFrom.LastModified;
             	
                var CopyOfserialNumber = copyFrom.SerialNumber;
             	
                var CopyOfstate = copyFrom.State;
             	
                var CopyOftitle = new System.Collections.Generic.List<ILanguageTaggedString>(copyFrom.Title);
             	
                // Each element is copied through the scope with its own CopyToIMutable method. The
                // lambda parameter reuses the name from the instance copy, but here no outer
                // variable has that name.
                var CopyOfactsOnPhenomenonQualityKind = new System.Collections.Generic.List<En5009062.Tag.IPhenomenonQualityKind>(copyFrom.ActsOnPhenomenonQualityKind.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutablePhenomenonQualityKind)).ToList());
             	
                var CopyOfadjustsEquipmentQualityKind = new System.Collections.Generic.List<En5009062.Tag.IEquipmentQualityKind>(copyFrom.AdjustsEquipmentQualityKind.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableEquipmentQualityKind)).ToList());
             	
                // Contained assets are copied with CopyToIMutableAsset. The result is an
                // IMutableAsset stored in an IAsset list, which the explicit IAsset members show
                // is a valid element type.
                var CopyOfcontainsAsset = new System.Collections.Generic.List<IAsset>(copyFrom.ContainsAsset.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableAsset)).ToList());
             	
                var CopyOfhasChannel = new System.Collections.Generic.List<IChannel>(copyFrom.HasChannel.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableChannel)).ToList());
             	
                var CopyOfhasPart = new System.Collections.Generic.List<IEquipment>(copyFrom.HasPart.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableEquipment)).ToList());

                // The optional product is tested for null first. The getter is read up to three
                // times in this line: for the test, as the scope key and as the target of the copy
                // delegate.
                IProduct CopyOfhasProduct = copyFrom.HasProduct == null ? null : scope.CopyOrReturnExistingCopy(copyFrom.HasProduct, copyFrom.HasProduct.CopyToIMutableProduct);
             		
                var CopyOfhasProxy = new System.Collections.Generic.List<IGateway>(copyFrom.HasProxy.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableGateway)).ToList());
             	
                var CopyOfhasQualityKind = new System.Collections.Generic.List<En5009062.Tag.IQualityKind>(copyFrom.HasQualityKind.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableQualityKind)).ToList());
             	
                var CopyOfhosts = new System.Collections.Generic.List<IApplicationProgram>(copyFrom.Hosts.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableApplicationProgram)).ToList());
             	
                var CopyOfisEquipmentOf = new System.Collections.Generic.List<En5009062.Loc.ILocation>(copyFrom.IsEquipmentOf.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableLocation)).ToList());
             	
                var CopyOfmeasuresEquipmentQualityKind = new System.Collections.Generic.List<En5009062.Tag.IEquipmentQualityKind>(copyFrom.MeasuresEquipmentQualityKind.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableEquipmentQualityKind)).ToList());
             	
                var CopyOfobservesPhenomenonQualityKind = new System.Collections.Generic.List<En5009062.Tag.IPhenomenonQualityKind>(copyFrom.ObservesPhenomenonQualityKind.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutablePhenomenonQualityKind)).ToList());
             	
                // This is the last relation copied; the scope stays open until every list has been
                // enumerated.
                var CopyOfsupportsFunctionalBlock = new System.Collections.Generic.List<IFunctionalBlock>(copyFrom.SupportsFunctionalBlock.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableFunctionalBlock)).ToList());
                
                // Assignment happens only after every read and nested copy. If any nested copy
                // throws, copyTo stays registered but unfilled, and no device is returned to the
                // caller.
                copyTo._additionalProperties = additionalProperties;
                copyTo._iri = CopyOfiri;
                copyTo.AssignedTrade = CopyOfassignedTrade;
                copyTo.Comment = CopyOfcomment;
                copyTo.Description = CopyOfdescription;
                copyTo.Firmware = CopyOffirmware;
                copyTo.Hardware = CopyOfhardware;
                copyTo.IndividualAddress = CopyOfindividualAddress;
                copyTo.InstallationHints = CopyOfinstallationHints;
                copyTo.LastDownloaded = CopyOflastDownloaded;
                copyTo.LastModified = CopyOflastModified;
                copyTo.SerialNumber = CopyOfserialNumber;
                copyTo.State = CopyOfstate;
                copyTo.Title = CopyOftitle;
                copyTo.ActsOnPhenomenonQualityKind = CopyOfactsOnPhenomenonQualityKind;
                copyTo.AdjustsEquipmentQualityKind = CopyOfadjustsEquipmentQualityKind;
                copyTo.ContainsAsset = CopyOfcontainsAsset;
                copyTo.HasChannel = CopyOfhasChannel;
                copyTo.HasPart = CopyOfhasPart;
                copyTo.HasProduct = CopyOfhasProduct;
                copyTo.HasProxy = CopyOfhasProxy;
                copyTo.HasQualityKind = CopyOfhasQualityKind;
                copyTo.Hosts = CopyOfhosts;
                copyTo.IsEquipmentOf = CopyOfisEquipmentOf;
                copyTo.MeasuresEquipmentQualityKind = CopyOfmeasuresEquipmentQualityKind;
                copyTo.ObservesPhenomenonQualityKind = CopyOfobservesPhenomenonQualityKind;
                copyTo.SupportsFunctionalBlock = CopyOfsupportsFunctionalBlock;
                // The runtime type is MutableDevice, so callers can cast back to it or use the
                // explicit interface copy methods on the result.
                return copyTo;
            }
        }
    }
}
