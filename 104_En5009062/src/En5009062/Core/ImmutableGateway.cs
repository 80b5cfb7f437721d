/*
 * Holds one gateway entity as a read-only object graph, with each property mapped to an RDF
 * predicate through Iri and, for literals, LiteralType attributes. Collection properties, the IRI
 * and IndividualAddress read private backing fields through Required, while the other scalars are
 * plain auto-properties with private setters. Values arrive once through the full constructor, or
 * are written by the copy methods, which start from the private parameterless constructor.
 * CopyToIImmutableGateway and CopyFromIMutableGateway each open a CopyToEntityScope, register the
 * new object against its source before touching anything nested, then send every nested entity
 * through the scope's CopyOrReturnExistingCopy. Every explicit interface copy method forwards to
 * one of the two gateway-level copy methods. Nullable annotations are disabled, so the compiler
 * checks none of these reference-typed members for null.
 */
#nullable disable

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
using static Cyteza.Kim.Common.NullableHelper;

namespace En5009062.Core
{

    
	/// <summary>
	/// Immutable gateway built on UniqueKimInstance; besides IImmutableGateway, its explicit
	/// members let it answer as equipment, asset, device and thing under each of those interfaces.
	/// </summary>
	[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#Gateway")]
	public class ImmutableGateway : UniqueKimInstance, IImmutableGateway
	{
		/// <summary>
		/// Backing fields exist only for members whose getters go through Required; optional
		/// members such as Firmware, LastModified and HasProduct use compiler-generated storage
		/// instead.
		/// </summary>
		private IReadOnlyCollection<(string , INode )> additionalproperties;
		private string iri;
		private IReadOnlyCollection<string> comment;
		private IReadOnlyCollection<ILanguageTaggedString> description;
		private string individualAddress;
		private IReadOnlyCollection<ILanguageTaggedString> title;
		private IReadOnlyCollection<En5009062.Tag.IImmutablePhenomenonQualityKind> actsOnPhenomenonQualityKind;
		private IReadOnlyCollection<En5009062.Tag.IImmutableEquipmentQualityKind> adjustsEquipmentQualityKind;
		private IReadOnlyCollection<Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing> authority;
		private IReadOnlyCollection<IImmutableAsset> containsAsset;
		private IReadOnlyCollection<IImmutableChannel> hasChannel;
		private IReadOnlyCollection<IImmutableEquipment> hasPart;
		private IReadOnlyCollection<IImmutableGateway> hasProxy;
		private IReadOnlyCollection<En5009062.Tag.IImmutableQualityKind> hasQualityKind;
		private IReadOnlyCollection<IImmutableApplicationProgram> hosts;
		private IReadOnlyCollection<En5009062.Loc.IImmutableLocation> isEquipmentOf;
		private IReadOnlyCollection<IImmutableDevice> isProxyFor;
		private IReadOnlyCollection<En5009062.Tag.IImmutableEquipmentQualityKind> measuresEquipmentQualityKind;
		private IReadOnlyCollection<En5009062.Tag.IImmutablePhenomenonQualityKind> observesPhenomenonQualityKind;
		private IReadOnlyCollection<IImmutableFunctionalBlock> supportsFunctionalBlock;
		
		/// <summary>
		/// Order values rise in declaration order, and the full constructor takes its parameters in
		/// that same order. The pairs hold a string and a dotNetRDF INode next to the typed
		/// properties.
		/// </summary>
		[Order(154)]
		[Iri(@"http://iot.cyteza.org/_additionalProperties")]
		public IReadOnlyCollection<(string , INode )> _additionalProperties { get => Required(this.additionalproperties); private set => this.additionalproperties = value; }
        
		/// <summary>
		/// Identifier of this instance; both copy methods carry it over unchanged, so a copy keeps
		/// the IRI of its source.
		/// </summary>
		[Order(163)]
		[Iri(@"http://iot.cyteza.org/_iri")]
		public string _iri { get => Required(this.iri); private set => this.iri = value; }
        
		/// <summary>
		/// Optional literal: an auto-property with no Required check, so null is stored and
		/// returned as given, here and in the copies.
		/// </summary>
		[Order(172)]
		[Iri(@"http://schema.cyteza.org/2020/ontology/mac#assignedTrade")]
		[LiteralType(@"http://www.w3.org/2001/XMLSchema#string")]
		public string AssignedTrade { get; private set; }
        
		/// <summary>
		/// Comment holds plain strings, while Description and Title hold language-tagged strings
		/// typed as rdfs:Literal.
		/// </summary>
		[Order(182)]
		[Iri(@"http://schema.cyteza.org/2023/en50090-6-2/core#comment")]
		[LiteralType(@"http://www.w3.org/2001/XMLSchema#string")]
		public IReadOnlyCollection<string> Comment { get => Required(this.comment); private set => this.comment = value; }
        
		[Order(192)]
		[Iri(@"http://purl.org/dc/terms/description")]
		[LiteralType(@"http://www.w3.org/2000/01/rdf-schema#Literal")]
		public IReadOnlyCollection<ILanguageTaggedString> Description { get => Required(this.description); private set => this.description = value; }
        
		/// <summary>
		/// Firmware and Hardware are free strings typed as xsd:string; nothing in this class parses
		/// or checks them.
		/// </summary>
		[Order(202)]
		[Iri(@"http://schema.cyteza.org/2023/en50090-6-2/core#firmware")]
		[LiteralType(@"http://www.w3.org/2001/XMLSchema#string")]
		public string Firmware { get; private set; }
        
		[Order(212)]
		[Iri(@"http://schema.cyteza.org/2023/en50090-6-2/core#hardware")]
		[LiteralType(@"http://www.w3.org/2001/XMLSchema#string")]
		public string Hardware { get; private set; }
        
		/// <summary>
		/// IndividualAddress is the only literal string besides the IRI whose getter goes through
		/// Required; AssignedTrade, SerialNumber and the rest do not.
		/// </summary>
		[Order(222)]
		[Iri(@"http://schema.cyteza.org/2020/ontology/cyteza#individualAddress")]
		[LiteralType(@"http://www.w3.org/2001/XMLSchema#string")]
		public string IndividualAddress { get => Required(this.individualAddress); private set => this.individualAddress = value; }
        
		[Order(232)]
		[Iri(@"http://schema.cyteza.org/2020/ontology/cyteza#installationHints")]
		[LiteralType(@"http://www.w3.org/2001/XMLSchema#string")]
		public string InstallationHints { get; private set; }
        
		/// <summary>
		/// Nullable so that an absent xsd:dateTime value stays null; being a value type, it is
		/// copied by plain assignment.
		/// </summary>
		[Order(242)]
		[Iri(@"http://schema.cyteza.org/2023/en50090-6-2/core#lastDownloaded")]
		[LiteralType(@"http://www.w3.org/2001/XMLSchema#dateTime")]
		public DateTime? LastDownloaded { get; private set; }
        
		[Order(252)]
		[Iri(@"http://schema.cyteza.org/2023/en50090-6-2/core#lastModified")]
		[LiteralType(@"http://www.w3.org/2001/XMLSchema#dateTime")]
		public DateTime? LastModified { get; private set; }
        
		[Order(262)]
		[Iri(@"http://schema.cyteza.org/2023/en50090-6-2/core#serialNumber")]
		[LiteralType(@"http://www.w3.org/2001/XMLSchema#string")]
		public string SerialNumber { get; private set; }
        
		/// <summary>
		/// State is a free string; this class enforces no fixed set of values for it.
		/// </summary>
		[Order(272)]
		[Iri(@"http://schema.cyteza.org/2023/en50090-6-2/core#state")]
		[LiteralType(@"http://www.w3.org/2001/XMLSchema#string")]
		public string State { get; private set; }
        
		[Order(282)]
		[Iri(@"http://purl.org/dc/terms/title")]
		[LiteralType(@"http://www.w3.org/2000/01/rdf-schema#Literal")]
		public IReadOnlyCollection<ILanguageTaggedString> Title { get => Required(this.title); private set => this.title = value; }
        
		/// <summary>
		/// Entity-valued properties carry no LiteralType, since their elements are entities rather
		/// than literals, and each has an explicit interface twin right below it.
		/// </summary>
		[Order(292)]
		[Iri(@"http://schema.cyteza.org/2020/ontology/cyteza#actsOnPhenomenonQualityKind")]
		public IReadOnlyCollection<En5009062.Tag.IImmutablePhenomenonQualityKind> ActsOnPhenomenonQualityKind { get => Required(this.actsOnPhenomenonQualityKind); private set => this.actsOnPhenomenonQualityKind = value; }
		/// <summary>
		/// Exposes the immutable collection under the base interface's element type with no
		/// conversion code: IReadOnlyCollection&lt;T&gt; is covariant, and the immutable element
		/// interface converts to the base one.
		/// </summary>
		IReadOnlyCollection<En5009062.Tag.IPhenomenonQualityKind> IEquipment.ActsOnPhenomenonQualityKind => ActsOnPhenomenonQualityKind;
        
		[Order(304)]
		[Iri(@"http://schema.cyteza.org/2020/ontology/cyteza#adjustsEquipmentQualityKind")]
		public IReadOnlyCollection<En5009062.Tag.IImmutableEquipmentQualityKind> AdjustsEquipmentQualityKind { get => Required(this.adjustsEquipmentQualityKind); private set => this.adjustsEquipmentQualityKind = value; }
		IReadOnlyCollection<En5009062.Tag.IEquipmentQualityKind> IEquipment.AdjustsEquipmentQualityKind => AdjustsEquipmentQualityKind;
        
		[Order(316)]
		[Iri(@"http://www.w3.org/2011/http#authority")]
		public IReadOnlyCollection<Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing> Authority { get => Required(this.authority); private set => this.authority = value; }
		/// <summary>
		/// Authority is implemented under IGateway, while most other relations belong to IEquipment
		/// or IDevice, as these explicit members show.
		/// </summary>
		IReadOnlyCollection<Cyteza.Kim.Kim.Predefined.Owl.IThing> IGateway.Authority => Authority;
        
		[Order(328)]
		[Iri(@"http://schema.cyteza.org/2023/en50090-6-2/core#containsAsset")]
		public IReadOnlyCollection<IImmutableAsset> ContainsAsset { get => Required(this.containsAsset); private set => this.containsAsset = value; }
		IReadOnlyCollection<IAsset> IAsset.ContainsAsset => ContainsAsset;
        
		[Order(340)]
		[Iri(@"http://schema.cyteza.org/2020/ontology/cyteza#hasChannel")]
		public IReadOnlyCollection<IImmutableChannel> HasChannel { get => Required(this.hasChannel); private set => this.hasChannel = value; }
		IReadOnlyCollection<IChannel> IDevice.HasChannel => HasChannel;
        
		[Order(352)]
		[Iri(@"http://schema.cyteza.org/2023/en50090-6-2/core#hasPart")]
		public IReadOnlyCollection<IImmutableEquipment> HasPart { get => Required(this.hasPart); private set => this.hasPart = value; }
		IReadOnlyCollection<IEquipment> IEquipment.HasPart => HasPart;
        
		/// <summary>
		/// HasProduct is the only single-valued entity reference; it is an unchecked auto-property,
		/// so null means no product, and both copy methods test for null before copying it.
		/// </summary>
		[Order(364)]
		[Iri(@"http://schema.cyteza.org/2023/en50090-6-2/core#hasProduct")]
		public IImmutableProduct HasProduct { get; private set; }
		IProduct IEquipment.HasProduct => HasProduct;
        
		/// <summary>
		/// HasProxy holds gateways, so copying one gateway can call CopyToIImmutableGateway on
		/// others while the first copy's scope is still open.
		/// </summary>
		[Order(376)]
		[Iri(@"http://schema.cyteza.org/2023/en50090-6-2/core#hasProxy")]
		public IReadOnlyCollection<IImmutableGateway> HasProxy { get => Required(this.hasProxy); private set => this.hasProxy = value; }
		IReadOnlyCollection<IGateway> IDevice.HasProxy => HasProxy;
        
		[Order(388)]
		[Iri(@"http://schema.cyteza.org/2020/ontology/cyteza#hasQualityKind")]
		public IReadOnlyCollection<En5009062.Tag.IImmutableQualityKind> HasQualityKind { get => Required(this.hasQualityKind); private set => this.hasQualityKind = value; }
		IReadOnlyCollection<En5009062.Tag.IQualityKind> IEquipment.HasQualityKind => HasQualityKind;
        
		[Order(400)]
		[Iri(@"http://schema.cyteza.org/2023/en50090-6-2/core#hosts")]
		public IReadOnlyCollection<IImmutableApplicationProgram> Hosts { get => Required(this.hosts); private set => this.hosts = value; }
		IReadOnlyCollection<IApplicationProgram> IDevice.Hosts => Hosts;
        
		[Order(412)]
		[Iri(@"http://schema.cyteza.org/2023/en50090-6-2/loc#isEquipmentOf")]
		public IReadOnlyCollection<En5009062.Loc.IImmutableLocation> IsEquipmentOf { get => Required(this.isEquipmentOf); private set => this.isEquipmentOf = value; }
		IReadOnlyCollection<En5009062.Loc.ILocation> IEquipment.IsEquipmentOf => IsEquipmentOf;
        
		/// <summary>
		/// IsProxyFor is declared by IGateway, whereas HasProxy comes from IDevice, as their
		/// explicit implementations show.
		/// </summary>
		[Order(424)]
		[Iri(@"http://schema.cyteza.org/2023/en50090-6-2/core#isProxyFor")]
		public IReadOnlyCollection<IImmutableDevice> IsProxyFor { get => Required(this.isProxyFor); private set => this.isProxyFor = value; }
		IReadOnlyCollection<IDevice> IGateway.IsProxyFor => IsProxyFor;
        
		[Order(436)]
		[Iri(@"http://schema.cyteza.org/2020/ontology/cyteza#measuresEquipmentQualityKind")]
		public IReadOnlyCollection<En5009062.Tag.IImmutableEquipmentQualityKind> MeasuresEquipmentQualityKind { get => Required(this.measuresEquipmentQualityKind); private set => this.measuresEquipmentQualityKind = value; }
		IReadOnlyCollection<En5009062.Tag.IEquipmentQualityKind> IEquipment.MeasuresEquipmentQualityKind => MeasuresEquipmentQualityKind;
        
		[Order(448)]
		[Iri(@"http://schema.cyteza.org/2020/ontology/cyteza#observesPhenomenonQualityKind")]
		public IReadOnlyCollection<En5009062.Tag.IImmutablePhenomenonQualityKind> ObservesPhenomenonQualityKind { get => Required(this.observesPhenomenonQualityKind); private set => this.observesPhenomenonQualityKind = value; }
		IReadOnlyCollection<En5009062.Tag.IPhenomenonQualityKind> IEquipment.ObservesPhenomenonQualityKind => ObservesPhenomenonQualityKind;
        
		[Order(460)]
		[Iri(@"http://schema.cyteza.org/2023/en50090-6-2/core#supportsFunctionalBlock")]
		public IReadOnlyCollection<IImmutableFunctionalBlock> SupportsFunctionalBlock { get => Required(this.supportsFunctionalBlock); private set => this.supportsFunctionalBlock = value; }
		IReadOnlyCollection<IFunctionalBlock> IDevice.SupportsFunctionalBlock => SupportsFunctionalBlock;
        

		// Constructor for all properties
		
		public ImmutableGateway( 
			IReadOnlyCollection<(string , INode )> additionalproperties, 
			string iri, 
			string assignedTrade, 
			IReadOnlyCollection<string> comment, 
			IReadOnlyCollection<ILanguageTaggedString> description, 
			string firmware, 
			string hardware, 
			string individualAddress, 
			string installationHints, 
			DateTime? lastDownloaded, 
			DateTime? lastModified, 
			string serialNumber, 
			string state, 
			IReadOnlyCollection<ILanguageTaggedString> title, 
			IReadOnlyCollection<En5009062.Tag.IImmutablePhenomenonQualityKind> actsOnPhenomenonQualityKind, 
			IReadOnlyCollection<En5009062.Tag.IImmutableEquipmentQualityKind> adjustsEquipmentQualityKind, 
			IReadOnlyCollection<Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing> authority, 
			IReadOnlyCollection<IImmutableAsset> containsAsset, 
			IReadOnlyCollection<IImmutableChannel> hasChannel, 
			IReadOnlyCollection<IImmutableEquipment> hasPart, 
			IImmutableProduct hasProduct, 
			IReadOnlyCollection<IImmutableGateway> hasProxy, 
			IReadOnlyCollection<En5009062.Tag.IImmutableQualityKind> hasQualityKind, 
			IReadOnlyCollection<IImmutableApplicationProgram> hosts, 
			IReadOnlyCollection<En5009062.Loc.IImmutableLocation> isEquipmentOf, 
			IReadOnlyCollection<IImmutableDevice> isProxyFor, 
			IReadOnlyCollection<En5009062.Tag.IImmutableEquipmentQualityKind> measuresEquipmentQualityKind, 
			IReadOnlyCollection<En5009062.Tag.IImmutablePhenomenonQualityKind> observesPhenomenonQualityKind, 
			IReadOnlyCollection<IImmutableFunctionalBlock> supportsFunctionalBlock)
		{
			// Arguments are stored as passed, with no copying or validation; collections are kept
			// by reference, so this object sees any later change a caller makes to a collection it
			// passed in.
			this.additionalproperties = additionalproperties;
			this.iri = iri;
			// Optional members go through their private setters and Required ones straight into
			// their fields, so the constructor never calls a Required getter.
			this.AssignedTrade = assignedTrade;
			this.comment = comment;
			this.description = description;
			this.Firmware = firmware;
			this.Hardware = hardware;
			this.individualAddress = individualAddress;
			this.InstallationHints = installationHints;
			this.LastDownloaded = lastDownloaded;
			this.LastModified = lastModified;
			this.SerialNumber = serialNumber;
			this.State = state;
			this.title = title;
			this.actsOnPhenomenonQualityKind = actsOnPhenomenonQualityKind;
			this.adjustsEquipmentQualityKind = adjustsEquipmentQualityKind;
			this.authority = authority;
			this.containsAsset = containsAsset;
			this.hasChannel = hasChannel;
			this.hasPart = hasPart;
			// HasProduct may be null here; only the copy methods treat that case explicitly.
			this.HasProduct = hasProduct;
			this.hasProxy = hasProxy;
			this.hasQualityKind = hasQualityKind;
			this.hosts = hosts;
			this.isEquipmentOf = isEquipmentOf;
			this.isProxyFor = isProxyFor;
			this.measuresEquipmentQualityKind = measuresEquipmentQualityKind;
			this.observesPhenomenonQualityKind = observesPhenomenonQualityKind;
			this.supportsFunctionalBlock = supportsFunctionalBlock;
		}
		
		// Default constructor
		ImmutableGateway()
		{
		}
		
		/// <summary>
		/// Deep-copies this gateway into a new ImmutableGateway: literal collections get fresh
		/// lists, each nested entity is copied through the shared scope, and scalars are reused as
		/// they are.
		/// </summary>
		public IImmutableGateway CopyToIImmutableGateway()
		{
			ImmutableGateway that = this;
			
			// Created empty with the private constructor, so it can be registered in the scope
			// before any of its properties is filled.
			ImmutableGateway copiedObject = new ImmutableGateway();
			// The using block disposes the scope when the method returns; a nested
			// CopyToIImmutableGateway for a proxy gateway calls GetOrCreateScope again while this
			// one is still open.
			using (var scope = CopyToEntityScope.GetOrCreateScope()) {
				
				// The source-to-copy pair is in the scope before any nested
				// CopyOrReturnExistingCopy call runs; moving this after the property copies would
				// leave the pair unregistered while they happen.
				scope.RegisterCopy(that, copiedObject);
				
				// ToList snapshots the pairs into a new list wrapped in ReadOnlyCollection, so the
				// copy does not share the list instance; the tuples are copied by value, but their
				// INode references point to the same objects.
				var propertyToCopy_additionalproperties = new System.Collections.ObjectModel.ReadOnlyCollection<(string , INode )>(that._additionalProperties.ToList());
				
				// Strings are immutable and the DateTime? values are value types, so plain
				// assignment is enough for every scalar below.
				var propertyToCopy_iri = that._iri;
				
				var propertyToCopy_assignedTrade = that.AssignedTrade;
				
				var propertyToCopy_comment = new System.Collections.ObjectModel.ReadOnlyCollection<string>(that.Comment.ToList());
				
				var propertyToCopy_description = new System.Collections.ObjectModel.ReadOnlyCollection<ILanguageTaggedString>(that.Description.ToList());
				
				var propertyToCopy_firmware = that.Firmware;
				
				var propertyToCopy_hardware = that.Hardware;
				
				var propertyToCopy_individualAddress = that.IndividualAddress;
				
				var propertyToCopy_installationHints = that.InstallationHints;
				
				var propertyToCopy_lastDownloaded = that.LastDownloaded;
				
				var propertyToCopy_lastModified = that.LastModified;
				
				var propertyToCopy_serialNumber = that.SerialNumber;
				
				var propertyToCopy_state = that.State;
				
				var propertyToCopy_title = new System.Collections.ObjectModel.ReadOnlyCollection<ILanguageTaggedString>(that.Title.ToList());
				
				// Each element is passed to CopyOrReturnExistingCopy with a lambda that calls its
				// own copy method, and the lambda runs only if the scope invokes it. ToList forces
				// the lazy Select to run now, inside the open scope, not after the using block has
				// disposed it.
				var propertyToCopy_actsOnPhenomenonQualityKind = new System.Collections.ObjectModel.ReadOnlyCollection<En5009062.Tag.IImmutablePhenomenonQualityKind>(that.ActsOnPhenomenonQualityKind.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, ()=>propertyToCopy.CopyToIImmutablePhenomenonQualityKind())).ToList());

				var propertyToCopy_adjustsEquipmentQualityKind = new System.Collections.ObjectModel.ReadOnlyCollection<En5009062.Tag.IImmutableEquipmentQualityKind>(that.AdjustsEquipmentQualityKind.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, ()=>propertyToCopy.CopyToIImmutableEquipmentQualityKind())).ToList());

				// Authority elements are copied through the Owl IImmutableThing method, the same
				// interface this class implements explicitly further down.
				var propertyToCopy_authority = new System.Collections.ObjectModel.ReadOnlyCollection<Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing>(that.Authority.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, ()=>propertyToCopy.CopyToIImmutableThing())).ToList());

				var propertyToCopy_containsAsset = new System.Collections.ObjectModel.ReadOnlyCollection<IImmutableAsset>(that.ContainsAsset.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, ()=>propertyToCopy.CopyToIImmutableAsset())).ToList());

				var propertyToCopy_hasChannel = new System.Collections.ObjectModel.ReadOnlyCollection<IImmutableChannel>(that.HasChannel.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, ()=>propertyToCopy.CopyToIImmutableChannel())).ToList());

				var propertyToCopy_hasPart = new System.Collections.ObjectModel.ReadOnlyCollection<IImmutableEquipment>(that.HasPart.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, ()=>propertyToCopy.CopyToIImmutableEquipment())).ToList());

				// A null product stays null in the copy; a present one goes through the scope like
				// the collection elements.
				var propertyToCopy_hasProduct = that.HasProduct == null ? null : scope.CopyOrReturnExistingCopy(that.HasProduct, () => that.HasProduct.CopyToIImmutableProduct());
				
				// A proxy's copy re-enters CopyToIImmutableGateway, which registers its own pair
				// in the scope that is already open, alongside this gateway's pair.
				var propertyToCopy_hasProxy = new System.Collections.ObjectModel.ReadOnlyCollection<IImmutableGateway>(that.HasProxy.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, ()=>propertyToCopy.CopyToIImmutableGateway())).ToList());

				var propertyToCopy_hasQualityKind = new System.Collections.ObjectModel.ReadOnlyCollection<En5009062.Tag.IImmutableQualityKind>(that.HasQualityKind.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, ()=>propertyToCopy.CopyToIImmutableQualityKind())).ToList());

				var propertyToCopy_hosts = new System.Collections.ObjectModel.ReadOnlyCollection<IImmutableApplicationProgram>(that.Hosts.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, ()=>propertyToCopy.CopyToIImmutableApplicationProgram())).ToList());

				var propertyToCopy_isEquipmentOf = new System.Collections.ObjectModel.ReadOnlyCollection<En5009062.Loc.IImmutableLocation>(that.IsEquipmentOf.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, ()=>propertyToCopy.CopyToIImmutableLocation())).ToList());

				var propertyToCopy_isProxyFor = new System.Collections.ObjectModel.ReadOnlyCollection<IImmutableDevice>(that.IsProxyFor.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, ()=>propertyToCopy.CopyToIImmutableDevice())).ToList());

				var propertyToCopy_measuresEquipmentQualityKind = new System.Collections.ObjectModel.ReadOnlyCollection<En5009062.Tag.IImmutableEquipmentQualityKind>(that.MeasuresEquipmentQualityKind.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, ()=>propertyToCopy.CopyToIImmutableEquipmentQualityKind())).ToList());

				var propertyToCopy_observesPhenomenonQualityKind = new System.Collections.ObjectModel.ReadOnlyCollection<En5009062.Tag.IImmutablePhenomenonQualityKind>(that.ObservesPhenomenonQualityKind.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, ()=>propertyToCopy.CopyToIImmutablePhenomenonQualityKind())).ToList());

				var propertyToCopy_supportsFunctionalBlock = new System.Collections.ObjectModel.ReadOnlyCollection<IImmutableFunctionalBlock>(that.SupportsFunctionalBlock.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, ()=>propertyToCopy.CopyToIImmutableFunctionalBlock())).ToList());

				// Every value is computed before any is assigned. The setters are private, so only
				// code inside this class can fill in an instance made by the parameterless
				// constructor.
				copiedObject._additionalProperties = propertyToCopy_additionalproperties;
				
				copiedObject._iri = propertyToCopy_iri;
				
				copiedObject.AssignedTrade = propertyToCopy_assignedTrade;
				
				copiedObject.Comment = propertyToCopy_comment;
				
				copiedObject.Description = propertyToCopy_description;
				
				copiedObject.Firmware = propertyToCopy_firmware;
				
				copiedObject.Hardware = propertyToCopy_hardware;
				
				copiedObject.IndividualAddress = propertyToCopy_individualAddress;
				
				copiedObject.InstallationHints = propertyToCopy_installationHints;
				
				copiedObject.LastDownloaded = propertyToCopy_lastDownloaded;
				
				copiedObject.LastModified = propertyToCopy_lastModified;
				
				copiedObject.SerialNumber = propertyToCopy_serialNumber;
				
				copiedObject.State = propertyToCopy_state;
				
				copiedObject.Title = propertyToCopy_title;
				
				copiedObject.ActsOnPhenomenonQualityKind = propertyToCopy_actsOnPhenomenonQualityKind;
				
				copiedObject.AdjustsEquipmentQualityKind = propertyToCopy_adjustsEquipmentQualityKind;
				
				copiedObject.Authority = propertyToCopy_authority;
				
				copiedObject.ContainsAsset = propertyToCopy_containsAsset;
				
				copiedObject.HasChannel = propertyToCopy_hasChannel;
				
				copiedObject.HasPart = propertyToCopy_hasPart;
				
				copiedObject.HasProduct = propertyToCopy_hasProduct;
				
				copiedObject.HasProxy = propertyToCopy_hasProxy;
				
				copiedObject.HasQualityKind = propertyToCopy_hasQualityKind;
				
				copiedObject.Hosts = propertyToCopy_hosts;
				
				copiedObject.IsEquipmentOf = propertyToCopy_isEquipmentOf;
				
				copiedObject.IsProxyFor = propertyToCopy_isProxyFor;
				
				copiedObject.MeasuresEquipmentQualityKind = propertyToCopy_measuresEquipmentQualityKind;
				
				copiedObject.ObservesPhenomenonQualityKind = propertyToCopy_observesPhenomenonQualityKind;
				
				copiedObject.SupportsFunctionalBlock = propertyToCopy_supportsFunctionalBlock;
				
				// Returned inside the using block: the scope is disposed after the return value is
				// fixed, and every nested collection was already built by ToList, so nothing lazy
				// depends on the scope afterwards.
				return copiedObject;
			}
		}

		/// <summary>
		/// Forwards to MutableGateway.CopyFromIImmutableGateway with this gateway as the source.
		/// </summary>
		public IMutableGateway CopyToIMutableGateway()
		{
			return MutableGateway.CopyFromIImmutableGateway(this);
		}

		/// <summary>
		/// These explicit copy methods all forward to the two gateway-level methods, so a caller
		/// holding this object under any of its interfaces still gets a full gateway copy, which
		/// converts implicitly to the requested base interface.
		/// </summary>
		IImmutableDevice IImmutableDevice.CopyToIImmutableDevice()
		{
			return CopyToIImmutableGateway();
		}

		IMutableDevice IImmutableDevice.CopyToIMutableDevice()
		{
			return CopyToIMutableGateway();
		}

		IImmutableEquipment IImmutableEquipment.CopyToIImmutableEquipment()
		{
			return CopyToIImmutableGateway();
		}

		IMutableEquipment IImmutableEquipment.CopyToIMutableEquipment()
		{
			return CopyToIMutableGateway();
		}

		IImmutableAsset IImmutableAsset.CopyToIImmutableAsset()
		{
			return CopyToIImmutableGateway();
		}

		IMutableAsset IImmutableAsset.CopyToIMutableAsset()
		{
			return CopyToIMutableGateway();
		}

		/// <summary>
		/// The unqualified IImmutableThing from this file's usings is a different interface from
		/// the fully qualified Owl one below, since explicitly implementing the same member twice
		/// would not compile; each needs its own pair of methods.
		/// </summary>
		IImmutableThing IImmutableThing.CopyToIImmutableThing()
		{
			return CopyToIImmutableGateway();
		}

		IMutableThing IImmutableThing.CopyToIMutableThing()
		{
			return CopyToIMutableGateway();
		}

		Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIImmutableThing()
		{
			return CopyToIImmutableGateway();
		}

		Cyteza.Kim.Kim.Predefined.Owl.IMutableThing Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIMutableThing()
		{
			return CopyToIMutableGateway();
		}

		/// <summary>
		/// The generic entity-level copy methods also produce gateway copies, so code that only
		/// knows ICodeGeneratedImmutableEntity still receives an ImmutableGateway or a mutable
		/// gateway.
		/// </summary>
		Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity.CopyToImmutableEntity()
		{
			return CopyToIImmutableGateway();
		}
		
		Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity.CopyToMutableEntity()
		{
			return CopyToIMutableGateway();
		}
		
		/// <summary>
		/// Builds an ImmutableGateway from a mutable gateway with the same scope pattern as
		/// CopyToIImmutableGateway; being internal, it is reachable from outside this class only
		/// within the assembly.
		/// </summary>
		internal static IImmutableGateway CopyFromIMutableGateway(IMutableGateway copyFrom)
		{
			var copiedObject = new ImmutableGateway();
			using (var scope = CopyToEntityScope.GetOrCreateScope()) {
				
				// The mutable source is the key registered for the new object, so a nested copy in
				// this scope that reaches the same mutable object finds the pair already present.
				scope.RegisterCopy(copyFrom, copiedObject);
				
				// new List<T>(source) snapshots each literal collection, so later edits to the
				// mutable source's collections do not reach the copy.
				var propertyToCopy_additionalproperties = new System.Collections.ObjectModel.ReadOnlyCollection<(string , INode )>(new System.Collections.Generic.List<(string , INode )>(copyFrom._additionalProperties));
				
				var propertyToCopy_iri = copyFrom._iri;
				
				var propertyToCopy_assignedTrade = copyFrom.AssignedTrade;
				
				var propertyToCopy_comment = new System.Collections.ObjectModel.ReadOnlyCollection<string>(new System.Collections.Generic.List<string>(copyFrom.Comment));
				
				var propertyToCopy_description = new System.Collections.ObjectModel.ReadOnlyCollection<ILanguageTaggedString>(new System.Collections.Generic.List<ILanguageTaggedString>(copyFrom.Description));
				
				var propertyToCopy_firmware = copyFrom.Firmware;
				
				var propertyToCopy_hardware = copyFrom.Hardware;
				
				var propertyToCopy_individualAddress = copyFrom.IndividualAddress;
				
				var propertyToCopy_installationHints = copyFrom.InstallationHints;
				
				var propertyToCopy_lastDownloaded = copyFrom.LastDownloaded;
				
				var propertyToCopy_lastModified = copyFrom.LastModified;
				
				var propertyToCopy_serialNumber = copyFrom.SerialNumber;
				
				var propertyToCopy_state = copyFrom.State;
				
				var propertyToCopy_title = new System.Collections.ObjectModel.ReadOnlyCollection<ILanguageTaggedString>(new System.Collections.Generic.List<ILanguageTaggedString>(copyFrom.Title));
				
				// An element may be mutable or immutable. A mutable one is turned immutable by its
				// own copy method inside a lambda. Otherwise it is cast with as, which gives null
				// for any other type, and passed through InvalidOperationWhenNull. The method
				// group that follows is bound when the delegate is created, so
				// InvalidOperationWhenNull runs for the element even if the scope then returns an
				// existing copy.
				var propertyToCopy_actsOnPhenomenonQualityKind = new System.Collections.ObjectModel.ReadOnlyCollection<En5009062.Tag.IImmutablePhenomenonQualityKind>(copyFrom.ActsOnPhenomenonQualityKind.Select(propertyToCopy => propertyToCopy is En5009062.Tag.IMutablePhenomenonQualityKind mutable ? scope.CopyOrReturnExistingCopy(propertyToCopy, ()=>mutable.CopyToIImmutablePhenomenonQualityKind()) : scope.CopyOrReturnExistingCopy(propertyToCopy, InvalidOperationWhenNull(propertyToCopy as En5009062.Tag.IImmutablePhenomenonQualityKind).CopyToIImmutablePhenomenonQualityKind)).ToList());

				var propertyToCopy_adjustsEquipmentQualityKind = new System.Collections.ObjectModel.ReadOnlyCollection<En5009062.Tag.IImmutableEquipmentQualityKind>(copyFrom.AdjustsEquipmentQualityKind.Select(propertyToCopy => propertyToCopy is En5009062.Tag.IMutableEquipmentQualityKind mutable ? scope.CopyOrReturnExistingCopy(propertyToCopy, ()=>mutable.CopyToIImmutableEquipmentQualityKind()) : scope.CopyOrReturnExistingCopy(propertyToCopy, InvalidOperationWhenNull(propertyToCopy as En5009062.Tag.IImmutableEquipmentQualityKind).CopyToIImmutableEquipmentQualityKind)).ToList());

				var propertyToCopy_authority = new System.Collections.ObjectModel.ReadOnlyCollection<Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing>(copyFrom.Authority.Select(propertyToCopy => propertyToCopy is Cyteza.Kim.Kim.Predefined.Owl.IMutableThing mutable ? scope.CopyOrReturnExistingCopy(propertyToCopy, ()=>mutable.CopyToIImmutableThing()) : scope.CopyOrReturnExistingCopy(propertyToCopy, InvalidOperationWhenNull(propertyToCopy as Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing).CopyToIImmutableThing)).ToList());

				var propertyToCopy_containsAsset = new System.Collections.ObjectModel.ReadOnlyCollection<IImmutableAsset>(copyFrom.ContainsAsset.Select(propertyToCopy => propertyToCopy is IMutableAsset mutable ? scope.CopyOrReturnExistingCopy(propertyToCopy, ()=>mutable.CopyToIImmutableAsset()) : scope.CopyOrReturnExistingCopy(propertyToCopy, InvalidOperationWhenNull(propertyToCopy as IImmutableAsset).CopyToIImmutableAsset)).ToList());

				var propertyToCopy_hasChannel = new System.Collections.ObjectModel.ReadOnlyCollection<IImmutableChannel>(copyFrom.HasChannel.Select(propertyToCopy => propertyToCopy is IMutableChannel mutable ? scope.CopyOrReturnExistingCopy(propertyToCopy, ()=>mutable.CopyToIImmutableChannel()) : scope.CopyOrReturnExistingCopy(propertyToCopy, InvalidOperationWhenNull(propertyToCopy as IImmutableChannel).CopyToIImmutableChannel)).ToList());

				var propertyToCopy_hasPart = new System.Collections.ObjectModel.ReadOnlyCollection<IImmutableEquipment>(copyFrom.HasPart.Select(propertyToCopy => propertyToCopy is IMutableEquipment mutable ? scope.CopyOrReturnExistingCopy(propertyToCopy, ()=>mutable.CopyToIImmutableEquipment()) : scope.CopyOrReturnExistingCopy(propertyToCopy, InvalidOperationWhenNull(propertyToCopy as IImmutableEquipment).CopyToIImmutableEquipment)).ToList());
				
				// Applies the same null check as CopyToIImmutableGateway, then the same
				// mutable-or-immutable choice as the collection elements, with mutableProduct as
				// the pattern variable.
				var propertyToCopy_hasProduct = copyFrom.HasProduct == null ? null : copyFrom.HasProduct is IMutableProduct mutableProduct ? scope.CopyOrReturnExistingCopy(copyFrom.HasProduct, () => mutableProduct.CopyToIImmutableProduct()) : scope.CopyOrReturnExistingCopy(copyFrom.HasProduct, InvalidOperationWhenNull(copyFrom.HasProduct as IImmutableProduct).CopyToIImmutableProduct);

				// A mutable proxy is copied through its CopyToIImmutableGateway; an immutable one
				// through the IImmutableGateway method, which for an ImmutableGateway is the
				// public copy method above.
				var propertyToCopy_hasProxy = new System.Collections.ObjectModel.ReadOnlyCollection<IImmutableGateway>(copyFrom.HasProxy.Select(propertyToCopy => propertyToCopy is IMutableGateway mutable ? scope.CopyOrReturnExistingCopy(propertyToCopy, ()=>mutable.CopyToIImmutableGateway()) : scope.CopyOrReturnExistingCopy(propertyToCopy, InvalidOperationWhenNull(propertyToCopy as IImmutableGateway).CopyToIImmutableGateway)).ToList());

				var propertyToCopy_hasQualityKind = new System.Collections.ObjectModel.ReadOnlyCollection<En5009062.Tag.IImmutableQualityKind>(copyFrom.HasQualityKind.Select(propertyToCopy => propertyToCopy is En5009062.Tag.IMutableQualityKind mutable ? scope.CopyOrReturnExistingCopy(propertyToCopy, ()=>mutable.CopyToIImmutableQualityKind()) : scope.CopyOrReturnExistingCopy(propertyToCopy, InvalidOperationWhenNull(propertyToCopy as En5009062.Tag.IImmutableQualityKind).CopyToIImmutableQualityKind)).ToList());

				var propertyToCopy_hosts = new System.Collections.ObjectModel.ReadOnlyCollection<IImmutableApplicationProgram>(copyFrom.Hosts.Select(propertyToCopy => propertyToCopy is IMutableApplicationProgram mutable ? scope.CopyOrReturnExistingCopy(propertyToCopy, ()=>mutable.CopyToIImmutableApplicationProgram()) : scope.CopyOrReturnExistingCopy(propertyToCopy, InvalidOperationWhenNull(propertyToCopy as IImmutableApplicationProgram).CopyToIImmutableApplicationProgram)).ToList());

				var propertyToCopy_isEquipmentOf = new System.Collections.ObjectModel.ReadOnlyCollection<En5009062.Loc.IImmutableLocation>(copyFrom.IsEquipmentOf.Select(propertyToCopy => propertyToCopy is En5009062.Loc.IMutableLocation mutable ? scope.CopyOrReturnExistingCopy(propertyToCopy, ()=>mutable.CopyToIImmutableLocation()) : scope.CopyOrReturnExistingCopy(propertyToCopy, InvalidOperationWhenNull(propertyToCopy as En5009062.Loc.IImmutableLocation).CopyToIImmutableLocation)).ToList());

				// IsProxyFor elements are devices, so the device-level method is used; for an
				// ImmutableGateway in the list, that lands in this class's explicit
				// IImmutableDevice member, which forwards to CopyToIImmutableGateway.
				var propertyToCopy_isProxyFor = new System.Collections.ObjectModel.ReadOnlyCollection<IImmutableDevice>(copyFrom.IsProxyFor.Select(propertyToCopy => propertyToCopy is IMutableDevice mutable ? scope.CopyOrReturnExistingCopy(propertyToCopy, ()=>mutable.CopyToIImmutableDevice()) : scope.CopyOrReturnExistingCopy(propertyToCopy, InvalidOperationWhenNull(propertyToCopy as IImmutableDevice).CopyToIImmutableDevice)).ToList());

				var propertyToCopy_measuresEquipmentQualityKind = new System.Collections.ObjectModel.ReadOnlyCollection<En5009062.Tag.IImmutableEquipmentQualityKind>(copyFrom.MeasuresEquipmentQualityKind.Select(propertyToCopy => propertyToCopy is En5009062.Tag.IMutableEquipmentQualityKind mutable ? scope.CopyOrReturnExistingCopy(propertyToCopy, ()=>mutable.CopyToIImmutableEquipmentQualityKind()) : scope.CopyOrReturnExistingCopy(propertyToCopy, InvalidOperationWhenNull(propertyToCopy as En5009062.Tag.IImmutableEquipmentQualityKind).CopyToIImmutableEquipmentQualityKind)).ToList());

				var propertyToCopy_observesPhenomenonQualityKind = new System.Collections.ObjectModel.ReadOnlyCollection<En5009062.Tag.IImmutablePhenomenonQualityKind>(copyFrom.ObservesPhenomenonQualityKind.Select(propertyToCopy => propertyToCopy is En5009062.Tag.IMutablePhenomenonQualityKind mutable ? scope.CopyOrReturnExistingCopy(propertyToCopy, ()=>mutable.CopyToIImmutablePhenomenonQualityKind()) : scope.CopyOrReturnExistingCopy(propertyToCopy, InvalidOperationWhenNull(propertyToCopy as En5009062.Tag.IImmutablePhenomenonQualityKind).CopyToIImmutablePhenomenonQualityKind)).ToList());

				var propertyToCopy_supportsFunctionalBlock = new System.Collections.ObjectModel.ReadOnlyCollection<IImmutableFunctionalBlock>(copyFrom.SupportsFunctionalBlock.Select(propertyToCopy => propertyToCopy is IMutableFunctionalBlock mutable ? scope.CopyOrReturnExistingCopy(propertyToCopy, ()=>mutable.CopyToIImmutableFunctionalBlock()) : scope.CopyOrReturnExistingCopy(propertyToCopy, InvalidOperationWhenNull(propertyToCopy as IImmutableFunctionalBlock).CopyToIImmutableFunctionalBlock)).ToList());

				// Assigned in the same order as in CopyToIImmutableGateway; this static method can
				// use the private setters because it belongs to the class.
				copiedObject._additionalProperties = propertyToCopy_additionalproperties;
				
				copiedObject._iri = propertyToCopy_iri;
				
				copiedObject.AssignedTrade = propertyToCopy_assignedTrade;
				
				copiedObject.Comment = propertyToCopy_comment;
				
				copiedObject.Description = propertyToCopy_description;
				
				copiedObject.Firmware = propertyToCopy_firmware;
				
				copiedObject.Hardware = propertyToCopy_hardware;
				
				copiedObject.IndividualAddress = propertyToCopy_individualAddress;
				
				copiedObject.InstallationHints = propertyToCopy_installationHints;
				
				copiedObject.LastDownloaded = propertyToCopy_lastDownloaded;
				
				copiedObject.LastModified = propertyToCopy_lastModified;
				
				copiedObject.SerialNumber = propertyToCopy_serialNumber;
				
				copiedObject.State = propertyToCopy_state;
				
				copiedObject.Title = propertyToCopy_title;
				
				copiedObject.ActsOnPhenomenonQualityKind = propertyToCopy_actsOnPhenomenonQualityKind;
				
				copiedObject.AdjustsEquipmentQualityKind = propertyToCopy_adjustsEquipmentQualityKind;
				
				copiedObject.Authority = propertyToCopy_authority;
				
				copiedObject.ContainsAsset = propertyToCopy_containsAsset;
				
				copiedObject.HasChannel = propertyToCopy_hasChannel;
				
				copiedObject.HasPart = propertyToCopy_hasPart;
				
				copiedObject.HasProduct = propertyToCopy_hasProduct;
				
				copiedObject.HasProxy = propertyToCopy_hasProxy;
				
				copiedObject.HasQualityKind = propertyToCopy_hasQualityKind;
				
				copiedObject.Hosts = propertyToCopy_hosts;
				
				copiedObject.IsEquipmentOf = propertyToCopy_isEquipmentOf;
				
				copiedObject.IsProxyFor = propertyToCopy_isProxyFor;
				
				copiedObject.MeasuresEquipmentQualityKind = propertyToCopy_measuresEquipmentQualityKind;
				
				copiedObject.ObservesPhenomenonQualityKind = propertyToCopy_observesPhenomenonQualityKind;
				
				copiedObject.SupportsFunctionalBlock = propertyToCopy_supportsFunctionalBlock;
				
				// Returned before the scope is disposed; ToList already built every nested
				// collection, so nothing lazy is left to run after disposal.
				return copiedObject;
			}
		}
	}
}
