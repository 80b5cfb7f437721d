/*
 * Holds one gateway as an editable object whose properties each carry the IRI of an RDF property
 * and, for literal values, an XSD or RDFS datatype IRI. _iri, IndividualAddress and every list
 * property live in nullable backing fields read through Required(), while the other single values
 * are plain auto-properties. Each read-only interface view of a list hands out a fresh list rather
 * than the stored one. CopyToIMutableGateway and the static CopyFromIImmutableGateway start an
 * empty MutableGateway, register it with a CopyToEntityScope, copy every linked entity through
 * that scope and only then fill the new object in.
 */
#pragma warning disable CS8019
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

namespace En5009062.Core
{
    /// <summary>
    /// Iri ties the class to the RDF class IRI of a gateway. Through IMutableGateway it answers as
    /// the thing, asset, equipment, device and gateway interfaces, whose members are implemented
    /// explicitly below: each passes a single value through, returns a copied list, or routes a
    /// copy request to the gateway copy methods.
    /// </summary>
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#Gateway")]
    public class MutableGateway : UniqueKimInstance, IMutableGateway
    {
        /// <summary>
        /// Pairs of a property name and an RDF INode; the field stays null when the constructor is
        /// given null, and the public property reads it through Required().
        /// </summary>
        private IList<(string propertyName, INode value)>? additionalproperties;

        /// <summary>
        /// Iri names the RDF property the value is tied to; the Order values rise in declaration
        /// order across the class, from 154 here to 502 on SupportsFunctionalBlock.
        /// </summary>
        [Order(154)]
        [Iri("http://iot.cyteza.org/_additionalProperties")]
        public IList<(string, INode)> _additionalProperties
        {
            // Reads go through Required() on the nullable field, while the setter stores whatever
            // list it is given, including one the caller keeps and changes.
            get => additionalproperties.Required();
            set => additionalproperties = value;
        }

        /// <summary>
        /// Builds a new List from the stored one on every call, so a holder of the read-only result
        /// cannot change this instance through it. Example: with 2 pairs stored the result has 2
        /// items, and adding a third pair afterwards leaves that earlier result at 2.
        /// </summary>
        IReadOnlyCollection<(string, INode)> IThing._additionalProperties => new List<(string propertyName, INode value)>(_additionalProperties);

        private string? iri;

        [Order(166)]
        [Iri("http://iot.cyteza.org/_iri")]
        public string _iri
        {
            // Same Required() read as the list properties, here for the identifying IRI string.
            get => iri.Required();
            set => iri = value;
        }

        /// <summary>
        /// Strings cannot be changed, so this view passes the value through without the copy the
        /// list views make.
        /// </summary>
        string IThing._iri => _iri;

        /// <summary>
        /// Optional literal: a plain auto-property with no Required() read, so null just means no
        /// value, and LiteralType gives xsd:string as its datatype.
        /// </summary>
        [Order(178)]
        [Iri("http://schema.cyteza.org/2020/ontology/mac#assignedTrade")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public string? AssignedTrade { get; set; }

        /// <summary>
        /// Plain passthrough; Firmware, Hardware, InstallationHints, both timestamps, SerialNumber
        /// and State follow the same pattern.
        /// </summary>
        string? IDevice.AssignedTrade => AssignedTrade;

        /// <summary>
        /// Comment holds plain strings, whereas Description and Title below hold
        /// ILanguageTaggedString values typed rdfs:Literal.
        /// </summary>
        private IList<string>? comment;

        [Order(191)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#comment")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public IList<string> Comment
        {
            get => comment.Required();
            set => comment = value;
        }

        IReadOnlyCollection<string> IDevice.Comment => new List<string>(Comment);

        private IList<ILanguageTaggedString>? description;

        /// <summary>
        /// The IRI comes from the Dublin Core terms vocabulary, as does the one on Title.
        /// </summary>
        [Order(204)]
        [Iri("http://purl.org/dc/terms/description")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IList<ILanguageTaggedString> Description
        {
            get => description.Required();
            set => description = value;
        }

        IReadOnlyCollection<ILanguageTaggedString> IThing.Description => new List<ILanguageTaggedString>(Description);

        [Order(217)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#firmware")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public string? Firmware { get; set; }

        string? IDevice.Firmware => Firmware;

        [Order(230)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#hardware")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public string? Hardware { get; set; }

        string? IDevice.Hardware => Hardware;

        private string? individualAddress;

        [Order(243)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#individualAddress")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public string IndividualAddress
        {
            // Unlike the other device strings, IndividualAddress is read through Required(), and
            // its IDevice member is a non-nullable string.
            get => individualAddress.Required();
            set => individualAddress = value;
        }

        string IDevice.IndividualAddress => IndividualAddress;

        [Order(256)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#installationHints")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public string? InstallationHints { get; set; }

        string? IDevice.InstallationHints => InstallationHints;

        /// <summary>
        /// Both timestamps are nullable DateTime values typed xsd:dateTime; as value types they are
        /// copied by value wherever they are passed on.
        /// </summary>
        [Order(269)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#lastDownloaded")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#dateTime")]
        public DateTime? LastDownloaded { get; set; }

        DateTime? IDevice.LastDownloaded => LastDownloaded;

        [Order(282)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#lastModified")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#dateTime")]
        public DateTime? LastModified { get; set; }

        DateTime? IDevice.LastModified => LastModified;

        [Order(295)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#serialNumber")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public string? SerialNumber { get; set; }

        string? IDevice.SerialNumber => SerialNumber;

        [Order(308)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#state")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public string? State { get; set; }

        string? IDevice.State => State;

        private IList<ILanguageTaggedString>? title;

        [Order(321)]
        [Iri("http://purl.org/dc/terms/title")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IList<ILanguageTaggedString> Title
        {
            get => title.Required();
            set => title = value;
        }

        IReadOnlyCollection<ILanguageTaggedString> IThing.Title => new List<ILanguageTaggedString>(Title);

        /// <summary>
        /// From here on the properties link to other entities instead of holding literals, so none
        /// of them carries a LiteralType.
        /// </summary>
        private IList<En5009062.Tag.IPhenomenonQualityKind>? actsOnPhenomenonQualityKind;

        [Order(334)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#actsOnPhenomenonQualityKind")]
        public IList<En5009062.Tag.IPhenomenonQualityKind> ActsOnPhenomenonQualityKind
        {
            get => actsOnPhenomenonQualityKind.Required();
            set => actsOnPhenomenonQualityKind = value;
        }

        IReadOnlyCollection<En5009062.Tag.IPhenomenonQualityKind> IEquipment.ActsOnPhenomenonQualityKind => new List<En5009062.Tag.IPhenomenonQualityKind>(ActsOnPhenomenonQualityKind);

        private IList<En5009062.Tag.IEquipmentQualityKind>? adjustsEquipmentQualityKind;

        [Order(346)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#adjustsEquipmentQualityKind")]
        public IList<En5009062.Tag.IEquipmentQualityKind> AdjustsEquipmentQualityKind
        {
            get => adjustsEquipmentQualityKind.Required();
            set => adjustsEquipmentQualityKind = value;
        }

        IReadOnlyCollection<En5009062.Tag.IEquipmentQualityKind> IEquipment.AdjustsEquipmentQualityKind => new List<En5009062.Tag.IEquipmentQualityKind>(AdjustsEquipmentQualityKind);

        /// <summary>
        /// Authority is typed with the Owl IThing interface, written out in full, and its IRI is
        /// taken from the W3C HTTP vocabulary rather than the schema namespaces of the other links.
        /// </summary>
        private IList<Cyteza.Kim.Kim.Predefined.Owl.IThing>? authority;

        [Order(358)]
        [Iri("http://www.w3.org/2011/http#authority")]
        public IList<Cyteza.Kim.Kim.Predefined.Owl.IThing> Authority
        {
            get => authority.Required();
            set => authority = value;
        }

        /// <summary>
        /// Authority and IsProxyFor are the two links exposed through IGateway; the other links
        /// come through IDevice, IEquipment or IAsset.
        /// </summary>
        IReadOnlyCollection<Cyteza.Kim.Kim.Predefined.Owl.IThing> IGateway.Authority => new List<Cyteza.Kim.Kim.Predefined.Owl.IThing>(Authority);

        private IList<En5009062.Core.IAsset>? containsAsset;

        [Order(370)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#containsAsset")]
        public IList<En5009062.Core.IAsset> ContainsAsset
        {
            get => containsAsset.Required();
            set => containsAsset = value;
        }

        IReadOnlyCollection<En5009062.Core.IAsset> IAsset.ContainsAsset => new List<En5009062.Core.IAsset>(ContainsAsset);

        private IList<Ontology.Cyteza.IChannel>? hasChannel;

        [Order(382)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#hasChannel")]
        public IList<Ontology.Cyteza.IChannel> HasChannel
        {
            get => hasChannel.Required();
            set => hasChannel = value;
        }

        IReadOnlyCollection<Ontology.Cyteza.IChannel> IDevice.HasChannel => new List<Ontology.Cyteza.IChannel>(HasChannel);

        private IList<En5009062.Core.IEquipment>? hasPart;

        [Order(394)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#hasPart")]
        public IList<En5009062.Core.IEquipment> HasPart
        {
            get => hasPart.Required();
            set => hasPart = value;
        }

        IReadOnlyCollection<En5009062.Core.IEquipment> IEquipment.HasPart => new List<En5009062.Core.IEquipment>(HasPart);

        /// <summary>
        /// HasProduct is the only single-valued link: a nullable auto-property, so it has no
        /// Required() read and null means no product.
        /// </summary>
        [Order(406)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#hasProduct")]
        public En5009062.Core.IProduct? HasProduct { get; set; }

        En5009062.Core.IProduct? IEquipment.HasProduct => HasProduct;

        /// <summary>
        /// HasProxy holds gateways, the same kind of entity as this class, so copying a gateway can
        /// lead on to copying further gateways, or back to this one if it is listed here.
        /// </summary>
        private IList<En5009062.Core.IGateway>? hasProxy;

        [Order(418)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#hasProxy")]
        public IList<En5009062.Core.IGateway> HasProxy
        {
            get => hasProxy.Required();
            set => hasProxy = value;
        }

        IReadOnlyCollection<En5009062.Core.IGateway> IDevice.HasProxy => new List<En5009062.Core.IGateway>(HasProxy);

        private IList<En5009062.Tag.IQualityKind>? hasQualityKind;

        [Order(430)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#hasQualityKind")]
        public IList<En5009062.Tag.IQualityKind> HasQualityKind
        {
            get => hasQualityKind.Required();
            set => hasQualityKind = value;
        }

        IReadOnlyCollection<En5009062.Tag.IQualityKind> IEquipment.HasQualityKind => new List<En5009062.Tag.IQualityKind>(HasQualityKind);

        private IList<En5009062.Core.IApplicationProgram>? hosts;

        [Order(442)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#hosts")]
        public IList<En5009062.Core.IApplicationProgram> Hosts
        {
            get => hosts.Required();
            set => hosts = value;
        }

        IReadOnlyCollection<En5009062.Core.IApplicationProgram> IDevice.Hosts => new List<En5009062.Core.IApplicationProgram>(Hosts);

        private IList<En5009062.Loc.ILocation>? isEquipmentOf;

        [Order(454)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#isEquipmentOf")]
        public IList<En5009062.Loc.ILocation> IsEquipmentOf
        {
            get => isEquipmentOf.Required();
            set => isEquipmentOf = value;
        }

        IReadOnlyCollection<En5009062.Loc.ILocation> IEquipment.IsEquipmentOf => new List<En5009062.Loc.ILocation>(IsEquipmentOf);

        private IList<En5009062.Core.IDevice>? isProxyFor;

        [Order(466)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#isProxyFor")]
        public IList<En5009062.Core.IDevice> IsProxyFor
        {
            get => isProxyFor.Required();
            set => isProxyFor = value;
        }

        IReadOnlyCollection<En5009062.Core.IDevice> IGateway.IsProxyFor => new List<En5009062.Core.IDevice>(IsProxyFor);

        private IList<En5009062.Tag.IEquipmentQualityKind>? measuresEquipmentQualityKind;

        [Order(478)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#measuresEquipmentQualityKind")]
        public IList<En5009062.Tag.IEquipmentQualityKind> MeasuresEquipmentQualityKind
        {
            get => measuresEquipmentQualityKind.Required();
            set => measuresEquipmentQualityKind = value;
        }

        IReadOnlyCollection<En5009062.Tag.IEquipmentQualityKind> IEquipment.MeasuresEquipmentQualityKind => new List<En5009062.Tag.IEquipmentQualityKind>(MeasuresEquipmentQualityKind);

        private IList<En5009062.Tag.IPhenomenonQualityKind>? observesPhenomenonQualityKind;

        [Order(490)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#observesPhenomenonQualityKind")]
        public IList<En5009062.Tag.IPhenomenonQualityKind> ObservesPhenomenonQualityKind
        {
            get => observesPhenomenonQualityKind.Required();
            set => observesPhenomenonQualityKind = value;
        }

        IReadOnlyCollection<En5009062.Tag.IPhenomenonQualityKind> IEquipment.ObservesPhenomenonQualityKind => new List<En5009062.Tag.IPhenomenonQualityKind>(ObservesPhenomenonQualityKind);

        private IList<En5009062.Core.IFunctionalBlock>? supportsFunctionalBlock;

        [Order(502)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#supportsFunctionalBlock")]
        public IList<En5009062.Core.IFunctionalBlock> SupportsFunctionalBlock
        {
            get => supportsFunctionalBlock.Required();
            set => supportsFunctionalBlock = value;
        }

        IReadOnlyCollection<En5009062.Core.IFunctionalBlock> IDevice.SupportsFunctionalBlock => new List<En5009062.Core.IFunctionalBlock>(SupportsFunctionalBlock);

        /// <summary>
        /// Takes every value as nullable, including those later read through Required(). List
        /// arguments are stored as the very list objects passed in, not copied, so changes the
        /// caller makes to them later show up here.
        /// </summary>
        public MutableGateway(
            IList<(string propertyName, INode value)>? additionalproperties,
            string? iri,
            string? assignedTrade,
            IList<string>? comment,
            IList<ILanguageTaggedString>? description,
            string? firmware,
            string? hardware,
            string? individualAddress,
            string? installationHints,
            DateTime? lastDownloaded,
            DateTime? lastModified,
            string? serialNumber,
            string? state,
            IList<ILanguageTaggedString>? title,
            IList<En5009062.Tag.IPhenomenonQualityKind>? actsOnPhenomenonQualityKind,
            IList<En5009062.Tag.IEquipmentQualityKind>? adjustsEquipmentQualityKind,
            IList<Cyteza.Kim.Kim.Predefined.Owl.IThing>? authority,
            IList<En5009062.Core.IAsset>? containsAsset,
            IList<Ontology.Cyteza.IChannel>? hasChannel,
            IList<En5009062.Core.IEquipment>? hasPart,
            En5009062.Core.IProduct? hasProduct,
            IList<En5009062.Core.IGateway>? hasProxy,
            IList<En5009062.Tag.IQualityKind>? hasQualityKind,
            IList<En5009062.Core.IApplicationProgram>? hosts,
            IList<En5009062.Loc.ILocation>? isEquipmentOf,
            IList<En5009062.Core.IDevice>? isProxyFor,
            IList<En5009062.Tag.IEquipmentQualityKind>? measuresEquipmentQualityKind,
            IList<En5009062.Tag.IPhenomenonQualityKind>? observesPhenomenonQualityKind,
            IList<En5009062.Core.IFunctionalBlock>? supportsFunctionalBlock)
        {
            // Required values and lists go straight into their backing fields, while optional
            // scalars and HasProduct go through their auto-properties; nothing is checked at this
            // point.
            this.additionalproperties = additionalproperties;
            this.iri = iri;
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

        /// <summary>
        /// Leaves every field null; being private it is used only by the two copy methods below,
        /// each of which assigns all 29 properties before returning the instance.
        /// </summary>
        private MutableGateway()
        {
        }

        /// <summary>
        /// Makes an editable copy of this gateway. Literal lists become new lists whose strings,
        /// tagged strings and INode values are shared with the source, while linked entities are
        /// copied element by element through the scope.
        /// </summary>
        public IMutableGateway CopyToIMutableGateway()
        {
            var copyFrom = this;
            // The result starts empty and is registered with the scope before any of its
            // properties is set.
            var returnValue = new MutableGateway();
            // Every nested copy below is requested through this one scope object, and the using
            // block disposes it when the method returns.
            using (var scope = CopyToEntityScope.GetOrCreateScope())
            {
                // Pairs the source with the still empty result before any linked entity is copied,
                // so that a nested CopyOrReturnExistingCopy call handed this same source, for
                // example through HasProxy, can be answered with returnValue instead of starting
                // another copy.
                scope.RegisterCopy(copyFrom, returnValue);

                // A new list with shared elements: each tuple is copied by value, but its INode
                // reference still points at the same node, and the read goes through the source
                // getter and so through Required().
                var __additionalProperties = new List<(string propertyName, INode value)>(copyFrom._additionalProperties);
                // Strings and nullable DateTime values are taken over as they are, since strings
                // cannot be changed and DateTime is a value type.
                var __iri = copyFrom._iri;
                var __assignedTrade = copyFrom.AssignedTrade;
                var __comment = new List<string>(copyFrom.Comment);
                var __description = new List<ILanguageTaggedString>(copyFrom.Description);
                var __firmware = copyFrom.Firmware;
                var __hardware = copyFrom.Hardware;
                var __individualAddress = copyFrom.IndividualAddress;
                var __installationHints = copyFrom.InstallationHints;
                var __lastDownloaded = copyFrom.LastDownloaded;
                var __lastModified = copyFrom.LastModified;
                var __serialNumber = copyFrom.SerialNumber;
                var __state = copyFrom.State;
                // Title is copied like Description: a new list holding the same
                // ILanguageTaggedString objects.
                var __title = new List<ILanguageTaggedString>(copyFrom.Title);
                // An element that implements the mutable interface is copied with its own
                // CopyToIMutable method. Otherwise it is cast to the immutable interface, and an
                // element that is neither makes the as cast yield null, which goes to
                // InvalidOperationWhenNull(). The copy method is passed as a delegate, so
                // CopyOrReturnExistingCopy decides whether it runs. Select keeps order and count:
                // 3 source entries give 3 entries in the new list.
                var __actsOnPhenomenonQualityKind = new List<En5009062.Tag.IPhenomenonQualityKind>(copyFrom.ActsOnPhenomenonQualityKind.Select(propertyToCopy => (propertyToCopy is En5009062.Tag.IMutablePhenomenonQualityKind this_dotnet_ThisMustNotExist) ? scope.CopyOrReturnExistingCopy(propertyToCopy, this_dotnet_ThisMustNotExist.CopyToIMutablePhenomenonQualityKind) : scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as En5009062.Tag.IImmutablePhenomenonQualityKind).InvalidOperationWhenNull().CopyToIMutablePhenomenonQualityKind)).ToList());
                // ToList and the List constructor run the lazy Select at once, so every nested
                // copy is made while the scope is still open.
                var __adjustsEquipmentQualityKind = new List<En5009062.Tag.IEquipmentQualityKind>(copyFrom.AdjustsEquipmentQualityKind.Select(propertyToCopy => (propertyToCopy is En5009062.Tag.IMutableEquipmentQualityKind this_dotnet_ThisMustNotExist) ? scope.CopyOrReturnExistingCopy(propertyToCopy, this_dotnet_ThisMustNotExist.CopyToIMutableEquipmentQualityKind) : scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as En5009062.Tag.IImmutableEquipmentQualityKind).InvalidOperationWhenNull().CopyToIMutableEquipmentQualityKind)).ToList());
                // Authority elements are checked against the Owl mutable and immutable thing
                // interfaces, matching the property type.
                var __authority = new List<Cyteza.Kim.Kim.Predefined.Owl.IThing>(copyFrom.Authority.Select(propertyToCopy => (propertyToCopy is Cyteza.Kim.Kim.Predefined.Owl.IMutableThing this_dotnet_ThisMustNotExist) ? scope.CopyOrReturnExistingCopy(propertyToCopy, this_dotnet_ThisMustNotExist.CopyToIMutableThing) : scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing).InvalidOperationWhenNull().CopyToIMutableThing)).ToList());
                var __containsAsset = new List<En5009062.Core.IAsset>(copyFrom.ContainsAsset.Select(propertyToCopy => (propertyToCopy is En5009062.Core.IMutableAsset this_dotnet_ThisMustNotExist) ? scope.CopyOrReturnExistingCopy(propertyToCopy, this_dotnet_ThisMustNotExist.CopyToIMutableAsset) : scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as En5009062.Core.IImmutableAsset).InvalidOperationWhenNull().CopyToIMutableAsset)).ToList());
                var __hasChannel = new List<Ontology.Cyteza.IChannel>(copyFrom.HasChannel.Select(propertyToCopy => (propertyToCopy is Ontology.Cyteza.IMutableChannel this_dotnet_ThisMustNotExist) ? scope.CopyOrReturnExistingCopy(propertyToCopy, this_dotnet_ThisMustNotExist.CopyToIMutableChannel) : scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as Ontology.Cyteza.IImmutableChannel).InvalidOperationWhenNull().CopyToIMutableChannel)).ToList());
                var __hasPart = new List<En5009062.Core.IEquipment>(copyFrom.HasPart.Select(propertyToCopy => (propertyToCopy is En5009062.Core.IMutableEquipment this_dotnet_ThisMustNotExist) ? scope.CopyOrReturnExistingCopy(propertyToCopy, this_dotnet_ThisMustNotExist.CopyToIMutableEquipment) : scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as En5009062.Core.IImmutableEquipment).InvalidOperationWhenNull().CopyToIMutableEquipment)).ToList());
                // A null product stays null without the scope being consulted; otherwise the same
                // mutable-or-immutable choice is made as for list elements, and the ! only quiets
                // the nullable warning.
                var __hasProduct = copyFrom.HasProduct is null ? default : (copyFrom.HasProduct is En5009062.Core.IMutableProduct this_) ? scope.CopyOrReturnExistingCopy(copyFrom.HasProduct, this_.CopyToIMutableProduct) : scope.CopyOrReturnExistingCopy(copyFrom.HasProduct, (copyFrom.HasProduct as En5009062.Core.IImmutableProduct)!.InvalidOperationWhenNull().CopyToIMutableProduct);
                // A MutableGateway listed here runs this same method, whose own GetOrCreateScope
                // call comes while this scope is still open.
                var __hasProxy = new List<En5009062.Core.IGateway>(copyFrom.HasProxy.Select(propertyToCopy => (propertyToCopy is En5009062.Core.IMutableGateway this_dotnet_ThisMustNotExist) ? scope.CopyOrReturnExistingCopy(propertyToCopy, this_dotnet_ThisMustNotExist.CopyToIMutableGateway) : scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as En5009062.Core.IImmutableGateway).InvalidOperationWhenNull().CopyToIMutableGateway)).ToList());
                var __hasQualityKind = new List<En5009062.Tag.IQualityKind>(copyFrom.HasQualityKind.Select(propertyToCopy => (propertyToCopy is En5009062.Tag.IMutableQualityKind this_dotnet_ThisMustNotExist) ? scope.CopyOrReturnExistingCopy(propertyToCopy, this_dotnet_ThisMustNotExist.CopyToIMutableQualityKind) : scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as En5009062.Tag.IImmutableQualityKind).InvalidOperationWhenNull().CopyToIMutableQualityKind)).ToList());
                var __hosts = new List<En5009062.Core.IApplicationProgram>(copyFrom.Hosts.Select(propertyToCopy => (propertyToCopy is En5009062.Core.IMutableApplicationProgram this_dotnet_ThisMustNotExist) ? scope.CopyOrReturnExistingCopy(propertyToCopy, this_dotnet_ThisMustNotExist.CopyToIMutableApplicationProgram) : scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as En5009062.Core.IImmutableApplicationProgram).InvalidOperationWhenNull().CopyToIMutableApplicationProgram)).ToList());
                var __isEquipmentOf = new List<En5009062.Loc.ILocation>(copyFrom.IsEquipmentOf.Select(propertyToCopy => (propertyToCopy is En5009062.Loc.IMutableLocation this_dotnet_ThisMustNotExist) ? scope.CopyOrReturnExistingCopy(propertyToCopy, this_dotnet_ThisMustNotExist.CopyToIMutableLocation) : scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as En5009062.Loc.IImmutableLocation).InvalidOperationWhenNull().CopyToIMutableLocation)).ToList());
                var __isProxyFor = new List<En5009062.Core.IDevice>(copyFrom.IsProxyFor.Select(propertyToCopy => (propertyToCopy is En5009062.Core.IMutableDevice this_dotnet_ThisMustNotExist) ? scope.CopyOrReturnExistingCopy(propertyToCopy, this_dotnet_ThisMustNotExist.CopyToIMutableDevice) : scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as En5009062.Core.IImmutableDevice).InvalidOperationWhenNull().CopyToIMutableDevice)).ToList());
                var __measuresEquipmentQualityKind = new List<En5009062.Tag.IEquipmentQualityKind>(copyFrom.MeasuresEquipmentQualityKind.Select(propertyToCopy => (propertyToCopy is En5009062.Tag.IMutableEquipmentQualityKind this_dotnet_ThisMustNotExist) ? scope.CopyOrReturnExistingCopy(propertyToCopy, this_dotnet_ThisMustNotExist.CopyToIMutableEquipmentQualityKind) : scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as En5009062.Tag.IImmutableEquipmentQualityKind).InvalidOperationWhenNull().CopyToIMutableEquipmentQualityKind)).ToList());
                var __observesPhenomenonQualityKind = new List<En5009062.Tag.IPhenomenonQualityKind>(copyFrom.ObservesPhenomenonQualityKind.Select(propertyToCopy => (propertyToCopy is En5009062.Tag.IMutablePhenomenonQualityKind this_dotnet_ThisMustNotExist) ? scope.CopyOrReturnExistingCopy(propertyToCopy, this_dotnet_ThisMustNotExist.CopyToIMutablePhenomenonQualityKind) : scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as En5009062.Tag.IImmutablePhenomenonQualityKind).InvalidOperationWhenNull().CopyToIMutablePhenomenonQualityKind)).ToList());
                var __supportsFunctionalBlock = new List<En5009062.Core.IFunctionalBlock>(copyFrom.SupportsFunctionalBlock.Select(propertyToCopy => (propertyToCopy is En5009062.Core.IMutableFunctionalBlock this_dotnet_ThisMustNotExist) ? scope.CopyOrReturnExistingCopy(propertyToCopy, this_dotnet_ThisMustNotExist.CopyToIMutableFunctionalBlock) : scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as En5009062.Core.IImmutableFunctionalBlock).InvalidOperationWhenNull().CopyToIMutableFunctionalBlock)).ToList());

                // Every value is computed before any is assigned, so while the nested copies above
                // run, returnValue is still the empty registered object; a nested copy that is
                // handed it sees it filled in only from here on.
                returnValue._additionalProperties = __additionalProperties;
                returnValue._iri = __iri;
                returnValue.AssignedTrade = __assignedTrade;
                returnValue.Comment = __comment;
                returnValue.Description = __description;
                returnValue.Firmware = __firmware;
                returnValue.Hardware = __hardware;
                returnValue.IndividualAddress = __individualAddress;
                returnValue.InstallationHints = __installationHints;
                returnValue.LastDownloaded = __lastDownloaded;
                returnValue.LastModified = __lastModified;
                returnValue.SerialNumber = __serialNumber;
                returnValue.State = __state;
                returnValue.Title = __title;
                // The link lists are the freshly built ones, so the copy and its source never
                // share a list object.
                returnValue.ActsOnPhenomenonQualityKind = __actsOnPhenomenonQualityKind;
                returnValue.AdjustsEquipmentQualityKind = __adjustsEquipmentQualityKind;
                returnValue.Authority = __authority;
                returnValue.ContainsAsset = __containsAsset;
                returnValue.HasChannel = __hasChannel;
                returnValue.HasPart = __hasPart;
                returnValue.HasProduct = __hasProduct;
                returnValue.HasProxy = __hasProxy;
                returnValue.HasQualityKind = __hasQualityKind;
                returnValue.Hosts = __hosts;
                returnValue.IsEquipmentOf = __isEquipmentOf;
                returnValue.IsProxyFor = __isProxyFor;
                returnValue.MeasuresEquipmentQualityKind = __measuresEquipmentQualityKind;
                returnValue.ObservesPhenomenonQualityKind = __observesPhenomenonQualityKind;
                returnValue.SupportsFunctionalBlock = __supportsFunctionalBlock;

                // Returning inside the using block still disposes the scope, after the return
                // value has been taken.
                return returnValue;
            }
        }

        /// <summary>
        /// Conversion to the immutable form is left entirely to
        /// ImmutableGateway.CopyFromIMutableGateway, which receives this instance itself.
        /// </summary>
        public IImmutableGateway CopyToIImmutableGateway() => ImmutableGateway.CopyFromIMutableGateway(this);

        /// <summary>
        /// Asking for a device, equipment, asset or thing copy still produces a full gateway copy,
        /// returned as the narrower interface type.
        /// </summary>
        IImmutableDevice IMutableDevice.CopyToIImmutableDevice() => CopyToIImmutableGateway();

        IMutableDevice IMutableDevice.CopyToIMutableDevice() => CopyToIMutableGateway();

        IImmutableEquipment IMutableEquipment.CopyToIImmutableEquipment() => CopyToIImmutableGateway();

        IMutableEquipment IMutableEquipment.CopyToIMutableEquipment() => CopyToIMutableGateway();

        IImmutableAsset IMutableAsset.CopyToIImmutableAsset() => CopyToIImmutableGateway();

        IMutableAsset IMutableAsset.CopyToIMutableAsset() => CopyToIMutableGateway();

        /// <summary>
        /// The unqualified IMutableThing and the Owl IMutableThing below are separate interfaces,
        /// since each gets its own explicit implementation; both lead to the same gateway copy.
        /// </summary>
        IImmutableThing IMutableThing.CopyToIImmutableThing() => CopyToIImmutableGateway();

        IMutableThing IMutableThing.CopyToIMutableThing() => CopyToIMutableGateway();

        Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing Cyteza.Kim.Kim.Predefined.Owl.IMutableThing.CopyToIImmutableThing() => CopyToIImmutableGateway();

        Cyteza.Kim.Kim.Predefined.Owl.IMutableThing Cyteza.Kim.Kim.Predefined.Owl.IMutableThing.CopyToIMutableThing() => CopyToIMutableGateway();

        /// <summary>
        /// The entity-level copy methods of ICodeGeneratedMutableEntity route to the gateway copies
        /// as well.
        /// </summary>
        ICodeGeneratedImmutableEntity ICodeGeneratedMutableEntity.CopyToImmutableEntity() => CopyToIImmutableGateway();

        ICodeGeneratedMutableEntity ICodeGeneratedMutableEntity.CopyToMutableEntity() => CopyToIMutableGateway();

        /// <summary>
        /// Builds an editable gateway from an immutable one, in the same
        /// register-then-copy-then-assign order as CopyToIMutableGateway. Because the source is an
        /// IImmutableGateway, each linked element is handed straight to its own CopyToIMutable
        /// method with no type test; being internal, it can be called only from within this
        /// assembly.
        /// </summary>
        internal static IMutableGateway CopyFromIImmutableGateway(IImmutableGateway copyFrom)
        {
            var returnValue = new MutableGateway();
            using (var scope = CopyToEntityScope.GetOrCreateScope())
            {
                // Here the scope pairs the immutable source with the new mutable object.
                scope.RegisterCopy(copyFrom, returnValue);

                // As in the instance method, literal lists become new lists with shared elements,
                // and strings and timestamps are taken over directly.
                var __additionalProperties = new List<(string propertyName, INode value)>(copyFrom._additionalProperties);
                var __iri = copyFrom._iri;
                var __assignedTrade = copyFrom.AssignedTrade;
                var __comment = new List<string>(copyFrom.Comment);
                var __description = new List<ILanguageTaggedString>(copyFrom.Description);
                var __firmware = copyFrom.Firmware;
                var __hardware = copyFrom.Hardware;
                var __individualAddress = copyFrom.IndividualAddress;
                var __installationHints = copyFrom.InstallationHints;
                var __lastDownloaded = copyFrom.LastDownloaded;
                var __lastModified = copyFrom.LastModified;
                var __serialNumber = copyFrom.SerialNumber;
                var __state = copyFrom.State;
                var __title = new List<ILanguageTaggedString>(copyFrom.Title);
                // No mutable-or-immutable test is made here; the copy method is taken from the
                // element itself and passed to the scope as a delegate, and elements are copied in
                // source order.
                var __actsOnPhenomenonQualityKind = new List<En5009062.Tag.IPhenomenonQualityKind>(copyFrom.ActsOnPhenomenonQualityKind.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutablePhenomenonQualityKind)).ToList());
                var __adjustsEquipmentQualityKind = new List<En5009062.Tag.IEquipmentQualityKind>(copyFrom.AdjustsEquipmentQualityKind.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableEquipmentQualityKind)).ToList());
                var __authority = new List<Cyteza.Kim.Kim.Predefined.Owl.IThing>(copyFrom.Authority.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableThing)).ToList());
                var __containsAsset = new List<En5009062.Core.IAsset>(copyFrom.ContainsAsset.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableAsset)).ToList());
                var __hasChannel = new List<Ontology.Cyteza.IChannel>(copyFrom.HasChannel.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableChannel)).ToList());
                var __hasPart = new List<En5009062.Core.IEquipment>(copyFrom.HasPart.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableEquipment)).ToList());
                // A missing product stays null; otherwise it is copied through the scope like the
                // list elements.
                var __hasProduct = copyFrom.HasProduct is null ? default : scope.CopyOrReturnExistingCopy(copyFrom.HasProduct, copyFrom.HasProduct.CopyToIMutableProduct);
                // For a MutableGateway element the CopyToIMutableGateway called is the instance
                // method above, which requests a scope while this one is still in use.
                var __hasProxy = new List<En5009062.Core.IGateway>(copyFrom.HasProxy.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableGateway)).ToList());
                var __hasQualityKind = new List<En5009062.Tag.IQualityKind>(copyFrom.HasQualityKind.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableQualityKind)).ToList());
                var __hosts = new List<En5009062.Core.IApplicationProgram>(copyFrom.Hosts.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableApplicationProgram)).ToList());
                var __isEquipmentOf = new List<En5009062.Loc.ILocation>(copyFrom.IsEquipmentOf.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableLocation)).ToList());
                var __isProxyFor = new List<En5009062.Core.IDevice>(copyFrom.IsProxyFor.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableDevice)).ToList());
                var __measuresEquipmentQualityKind = new List<En5009062.Tag.IEquipmentQualityKind>(copyFrom.MeasuresEquipmentQualityKind.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableEquipmentQualityKind)).ToList());
                var __observesPhenomenonQualityKind = new List<En5009062.Tag.IPhenomenonQualityKind>(copyFrom.ObservesPhenomenonQualityKind.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutablePhenomenonQualityKind)).ToList());
                var __supportsFunctionalBlock = new List<En5009062.Core.IFunctionalBlock>(copyFrom.SupportsFunctionalBlock.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableFunctionalBlock)).ToList());

                // The properties are set only after every linked copy exists, as in the instance
                // method.
                returnValue._additionalProperties = __additionalProperties;
                returnValue._iri = __iri;
                returnValue.AssignedTrade = __assignedTrade;
                returnValue.Comment = __comment;
                returnValue.Description = __description;
                returnValue.Firmware = __firmware;
                returnValue.Hardware = __hardware;
                returnValue.IndividualAddress = __individualAddress;
                returnValue.InstallationHints = __installationHints;
                returnValue.LastDownloaded = __lastDownloaded;
                returnValue.LastModified = __lastModified;
                returnValue.SerialNumber = __serialNumber;
                returnValue.State = __state;
                returnValue.Title = __title;
                returnValue.ActsOnPhenomenonQualityKind = __actsOnPhenomenonQualityKind;
                returnValue.AdjustsEquipmentQualityKind = __adjustsEquipmentQualityKind;
                returnValue.Authority = __authority;
                returnValue.ContainsAsset = __containsAsset;
                returnValue.HasChannel = __hasChannel;
                returnValue.HasPart = __hasPart;
                returnValue.HasProduct = __hasProduct;
                returnValue.HasProxy = __hasProxy;
                returnValue.HasQualityKind = __hasQualityKind;
                returnValue.Hosts = __hosts;
                returnValue.IsEquipmentOf = __isEquipmentOf;
                returnValue.IsProxyFor = __isProxyFor;
                returnValue.MeasuresEquipmentQualityKind = __measuresEquipmentQualityKind;
                returnValue.ObservesPhenomenonQualityKind = __observesPhenomenonQualityKind;
                returnValue.SupportsFunctionalBlock = __supportsFunctionalBlock;

                // The new gateway is returned as IMutableGateway, and the scope is disposed on the
                // way out.
                return returnValue;
            }
        }
    }

#pragma warning restore CS8019
}
