/*
 * Maps each vocabulary enum to its prefix and namespace, and turns single enum members into Iri
 * values. One shared ConflatedVocabulary object implements IVocabulary<T> for every supported
 * enum. SelectVocabulary casts that object to the requested interface, so the generic type
 * argument alone picks the prefix and namespace. The Iri extension builds a term's identifier by
 * appending the member's text to the namespace: the Description attribute if present, else the
 * name. It keeps the result in a per-term cache, and GetNamespaceUri caches per enum type the same
 * way. All fields are static and readonly; only the two caches change their contents after type
 * initialization.
 */
using Cyteza.Kim.Common;
using Cyteza.Kim.Common.Interned;
using Cyteza.Kim.Common.Interning;
using Cyteza.Kim.Common.Rfc3987;
using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Cyteza.Kim.Vocabularies.Predefined
{
    /// <summary>
    /// Provides access to all <see cref="Vocabularies"/> and methods to get prefix/namespace by vocabulary or <see cref="Iri"/> of a term.
    /// </summary>
    public static partial class Vocabularies
    {
        /// <summary>
        /// Single instance that answers every IVocabulary&lt;T&gt; lookup. It carries no fields,
        /// only constant strings, so every call and thread can share it.
        /// </summary>
        private static readonly ConflatedVocabulary AllVocabularies = new ConflatedVocabulary();
        /// <summary>
        /// Namespace Iri per vocabulary enum type, used only by GetNamespaceUri; GetPrefix and
        /// GetNamespace read the strings directly and never touch it.
        /// </summary>
        private static readonly InterningDictionary<Type, Iri> NamespaceCache = new();
        /// <summary>
        /// Term Iri per enum value. Keys are boxed Enum values, and Enum equality compares the enum
        /// type as well as the number. DCTerms.Agent and HCTL.Form both have underlying value 5 but
        /// are separate keys with separate entries.
        /// </summary>
        private static readonly InterningDictionary<Enum, Iri> TermCache = new();


        /// <summary>
        /// Returns prefix of given vocabulary <typeparamref name="TVocabulary"/>.
        /// </summary>
        /// <typeparam name="TVocabulary">Vocabulary for which is prefix requested.</typeparam>
        /// <returns>Prefix of the given vocabulary.</returns>
        public static string GetPrefix<TVocabulary>()
            where TVocabulary : Enum
        {
            // Throws ArgumentException from SelectVocabulary for an enum that ConflatedVocabulary
            // does not implement. KNXv1 and KNXv2 both return "cyteza" here, so a prefix does
            // not identify a single vocabulary.
            var vocabulary = SelectVocabulary<TVocabulary>();
            return vocabulary.Prefix;
        }

        /// <summary>
        /// Returns namespace of given vocabulary <typeparamref name="TVocabulary"/>.
        /// </summary>
        /// <typeparam name="TVocabulary">Vocabulary for which is namespace requested.</typeparam>
        /// <returns>Namespace of the given vocabulary.</returns>
        public static string GetNamespace<TVocabulary>()
            where TVocabulary : Enum
        {
            // The cast is repeated on every call and nothing is cached, unlike GetNamespaceUri.
            // The returned string keeps its trailing '/' or '#', which Iri depends on when it
            // appends term text with no separator.
            var vocabulary = SelectVocabulary<TVocabulary>();
            return vocabulary.Namespace;
        }

        /// <summary>
        /// Returns an Rfc3987 <see cref="Uri"/> of the standard namespace of the given vocabulary <typeparamref name="TVocabulary"/> as .NET <see cref="Uri"/>
        /// </summary>
        /// <typeparam name="TVocabulary">Vocabulary for which the <see cref="Iri"/> is requested.</typeparam>
        /// <returns>The namespace in Rfc3987 format.</returns>
        public static Uri GetNamespaceUri<TVocabulary>()
            where TVocabulary : Enum
        {
            // The cache holds the namespace Iri, but the explicit conversion to string and the new
            // System.Uri run on every call, so each caller gets its own Uri object. The
            // null-forgiving operator checks nothing at run time.
            return new((string)NamespaceCache.GetOrAdd(
                typeof(TVocabulary),
                _ => MakeIri(
                    GetNamespace<TVocabulary>()
                )
            )!);
        }

        /// <summary>
        /// Extension that gives a supported vocabulary member its full identifier. The struct
        /// constraint rules out the bare Enum base type, so TVocabulary is always the concrete enum
        /// and GetNamespace&lt;TVocabulary&gt; finds the right namespace. Example:
        /// DCTerms.ISO639_2.Iri() joins the dcterms namespace with the description "ISO639-2". An
        /// enum that ConflatedVocabulary lacks makes the factory throw ArgumentException when it
        /// builds the value.
        /// </summary>
        public static Iri Iri<TVocabulary>(
            [DisallowNull]
            this TVocabulary term
        )
            where TVocabulary : struct, Enum
        {
            // The factory receives the boxed key t, which TermToString reads through reflection.
            // KNXv1.groupAddress and KNXv2.groupAddress share a namespace and so produce the same
            // text, but they are different keys and get separate cache entries.
            return TermCache.GetOrAdd(
                term,
                t => MakeIri(GetNamespace<TVocabulary>() + TermToString(t))
            )!;
        }

        /// <summary>
        /// Returns the text appended to the namespace: the member's DescriptionAttribute value when
        /// it has one, otherwise the member name exactly as declared. The attribute carries term
        /// text that a C# identifier cannot hold, such as a hyphen.
        /// </summary>
        private static string TermToString(Enum term)
        {
            // For a declared value, the "F" format yields the declared name without the @ escape,
            // so DCTerms.@abstract gives "abstract". A value that is not a declared member gives a
            // number or a comma-separated list of names instead. No field matches that text below,
            // so it is returned unchanged.
            var memberName = term.ToString("F");
            // Enum members are public static fields of the enum type, hence these flags;
            // DeclaredOnly keeps inherited members out. IgnoreCase is not set, so the lookup is
            // case-sensitive. This keeps pairs such as DCTerms.extent and DCTerms.Extent, or
            // KNXv2.datapointType and KNXv2.DatapointType, each on their own field and attribute.
            var field = term
                .GetType()
                .GetMember(
                    memberName,
                    System.Reflection.BindingFlags.DeclaredOnly
                    | System.Reflection.BindingFlags.Public
                    | System.Reflection.BindingFlags.Static
                )
                .FirstOrDefault();
            // inherit is false, so only an attribute written on the field itself counts. For an
            // undeclared value the field is null, and the null-conditional chain leaves
            // description null instead of throwing.
            var description = field?.GetCustomAttributes(typeof(DescriptionAttribute), false).FirstOrDefault();
            // Falls back to the member name when there is no attribute. Through ??, an attribute
            // whose Description is null also falls back to the name.
            return (description as DescriptionAttribute)?.Description ?? memberName;
        }

        /// <summary>
        /// Gets the prefix and namespace pair for TVocabulary by viewing the shared
        /// ConflatedVocabulary through that interface. The Enum constraint admits any enum, so the
        /// check happens at run time. For a type such as System.DayOfWeek the as cast yields null,
        /// and the ArgumentException names TVocabulary as the parameter. The ! operator changes
        /// nothing here; it only quiets the compiler.
        /// </summary>
        private static IVocabulary<TVocabulary> SelectVocabulary<TVocabulary>()
            where TVocabulary : Enum
        {
            return (AllVocabularies as IVocabulary<TVocabulary>)!
                ?? throw new ArgumentException(
                    $"{typeof(TVocabulary)} is not a vocabulary",
                    nameof(TVocabulary)
                );
        }

        /// <summary>
        /// Hands the string to Iris.GetOrAdd, which returns the shared Iri for that text.
        /// </summary>
        private static Iri MakeIri(string str)
            => Iris.GetOrAdd(str);

        /// <summary>
        /// Private contract that ties one enum type to one prefix and namespace. The type parameter
        /// lets ConflatedVocabulary implement the interface once per enum, so a single object can
        /// stand for every vocabulary.
        /// </summary>
        private interface IVocabulary<TVocabulary>
            where TVocabulary : Enum
        {
            string Prefix { get; }
            /// <summary>
            /// Each namespace ends in '/' or '#' so a term's text can be appended directly to form
            /// its identifier.
            /// </summary>
            string Namespace { get; }
        }

        /// <summary>
        /// Implements every IVocabulary&lt;T&gt; explicitly, because all of them declare the same
        /// Prefix and Namespace names. Explicit implementation lets one class return different
        /// strings depending on the interface it is viewed through. A new vocabulary needs its enum
        /// added to this list and a Prefix and Namespace pair below; until then SelectVocabulary
        /// throws for it.
        /// </summary>
        private class ConflatedVocabulary :
            IVocabulary<DCTerms>,
            IVocabulary<HCTL>,
            IVocabulary<JsonSchema>,
            IVocabulary<KNXMTCT>,
            IVocabulary<KNXv1>,
            IVocabulary<KNXv1Loc>,
            IVocabulary<KNXv2>,
            IVocabulary<KNXv2Core>,
            IVocabulary<KNXv2Loc>,
            IVocabulary<KNXv2Mac>,
            IVocabulary<KNXv2Tag>,
            IVocabulary<OWL2>,
            IVocabulary<QUDT>,
            IVocabulary<QUDTQuantity>,
            IVocabulary<QUDTUnit>,
            IVocabulary<RDF>,
            IVocabulary<RDFS>,
            IVocabulary<SchemaOrg>,
            IVocabulary<ThingDescription>,
            IVocabulary<XSD>
        {
            /// <summary>
            /// Every getter returns a literal, so these pairs are fixed at compile time, and cached
            /// identifiers always stay consistent with them.
            /// </summary>
            string IVocabulary<DCTerms>.Prefix { get => "dcterms"; }
            string IVocabulary<DCTerms>.Namespace { get => "http://purl.org/dc/terms/"; }
            string IVocabulary<HCTL>.Prefix { get => "hctl"; }
            string IVocabulary<HCTL>.Namespace { get => "https://www.w3.org/2019/wot/hypermedia#"; }
            string IVocabulary<JsonSchema>.Prefix { get => "jsonschema"; }
            string IVocabulary<JsonSchema>.Namespace { get => "https://www.w3.org/2019/wot/json-schema#"; }
            /// <summary>
            /// This namespace uses its own scheme rather than http. GetNamespaceUri still passes it
            /// to System.Uri, which accepts any well-formed scheme name.
            /// </summary>
            string IVocabulary<KNXMTCT>.Prefix { get => "knxmtct"; }
            string IVocabulary<KNXMTCT>.Namespace { get => "knxmt://component.templates/"; }
            /// <summary>
            /// KNXv1 and KNXv2 share both prefix and namespace, so a name present in both enums
            /// yields the same identifier text from either.
            /// </summary>
            string IVocabulary<KNXv1>.Prefix { get => "cyteza"; }
            string IVocabulary<KNXv1>.Namespace { get => "http://schema.cyteza.org/2020/ontology/cyteza#"; }
            /// <summary>
            /// KNXv1Loc and KNXv2Loc share the prefix "loc" but have different namespaces, so the
            /// prefix alone cannot be turned back into one namespace.
            /// </summary>
            string IVocabulary<KNXv1Loc>.Prefix { get => "loc"; }
            string IVocabulary<KNXv1Loc>.Namespace { get => "http://schema.cyteza.org/2020/ontology/loc#"; }
            string IVocabulary<KNXv2>.Prefix { get => "cyteza"; }
            string IVocabulary<KNXv2>.Namespace { get => "http://schema.cyteza.org/2020/ontology/cyteza#"; }
            string IVocabulary<KNXv2Core>.Prefix { get => "core"; }
            string IVocabulary<KNXv2Core>.Namespace { get => "http://schema.cyteza.org/2023/en50090-6-2/core#"; }
            string IVocabulary<KNXv2Loc>.Prefix { get => "loc"; }
            string IVocabulary<KNXv2Loc>.Namespace { get => "http://schema.cyteza.org/2023/en50090-6-2/loc#"; }
            string IVocabulary<KNXv2Mac>.Prefix { get => "mac"; }
            string IVocabulary<KNXv2Mac>.Namespace { get => "http://schema.cyteza.org/2020/ontology/mac#"; }
            string IVocabulary<KNXv2Tag>.Prefix { get => "tag"; }
            string IVocabulary<KNXv2Tag>.Namespace { get => "http://schema.cyteza.org/2023/en50090-6-2/tag#"; }
            string IVocabulary<OWL2>.Prefix { get => "owl"; }
            string IVocabulary<OWL2>.Namespace { get => "http://www.w3.org/2002/07/owl#"; }
            string IVocabulary<QUDT>.Prefix { get => "qudt"; }
            string IVocabulary<QUDT>.Namespace { get => "http://qudt.org/schema/qudt/"; }
            string IVocabulary<QUDTQuantity>.Prefix { get => "qudt-quantity"; }
            string IVocabulary<QUDTQuantity>.Namespace { get => "http://qudt.org/vocab/quantitykind/"; }
            string IVocabulary<QUDTUnit>.Prefix { get => "qudt-unit"; }
            string IVocabulary<QUDTUnit>.Namespace { get => "http://qudt.org/vocab/unit/"; }
            string IVocabulary<RDF>.Prefix { get => "rdf"; }
            string IVocabulary<RDF>.Namespace { get => "http://www.w3.org/1999/02/22-rdf-syntax-ns#"; }
            string IVocabulary<RDFS>.Prefix { get => "rdfs"; }
            string IVocabulary<RDFS>.Namespace { get => "http://www.w3.org/2000/01/rdf-schema#"; }
            string IVocabulary<SchemaOrg>.Prefix { get => "schema"; }
            string IVocabulary<SchemaOrg>.Namespace { get => "http://schema.org/"; }
            string IVocabulary<ThingDescription>.Prefix { get => "td"; }
            string IVocabulary<ThingDescription>.Namespace { get => "https://www.w3.org/2019/wot/td#"; }
            string IVocabulary<XSD>.Prefix { get => "xsd"; }
            string IVocabulary<XSD>.Namespace { get => "http://www.w3.org/2001/XMLSchema#"; }
        }

        /// <summary>
        /// Member names are the term text used in identifiers, so their spelling and case must
        /// match the vocabulary exactly. Numeric values play no part in the text, so reordering
        /// members changes no identifier.
        /// </summary>
        public enum DCTerms
        {
            /// <summary>dcterms:identifier under the name the datapoint filter uses.</summary>
            [System.ComponentModel.Description("identifier")]
            IdentifierClass,

            /// <summary>
            /// The @ only escapes the C# keyword; the term text produced is "abstract".
            /// </summary>
            @abstract,
            accessRights,
            accrualMethod,
            accrualPeriodicity,
            accrualPolicy,
            Agent,
            AgentClass,
            alternative,
            audience,
            available,
            bibliographicCitation,
            BibliographicResource,
            Box,
            conformsTo,
            contributor,
            coverage,
            created,
            creator,
            date,
            dateAccepted,
            dateCopyrighted,
            dateSubmitted,
            DCMIType,
            DDC,
            description,
            educationLevel,
            extent,
            Extent,
            FileFormat,
            format,
            Frequency,
            hasFormat,
            hasPart,
            hasVersion,
            identifier,
            IMT,
            instructionalMethod,
            isFormatOf,
            ISO3166,
            /// <summary>
            /// A hyphen cannot appear in a C# name, so the Description supplies the term text.
            /// Without it the identifier would end in "ISO639_2".
            /// </summary>
            [Description("ISO639-2")] ISO639_2,
            [Description("ISO639-3")] ISO639_3,
            isPartOf,
            isReferencedBy,
            isReplacedBy,
            isRequiredBy,
            issued,
            isVersionOf,
            Jurisdiction,
            language,
            LCC,
            LCSH,
            license,
            LicenseDocument,
            LinguisticSystem,
            Location,
            LocationPeriodOrJurisdiction,
            mediator,
            MediaType,
            MediaTypeOrExtent,
            medium,
            MESH,
            MethodOfAccrual,
            MethodOfInstruction,
            modified,
            NLM,
            Period,
            PeriodOfTime,
            PhysicalMedium,
            PhysicalResource,
            Point,
            Policy,
            provenance,
            ProvenanceStatement,
            publisher,
            references,
            relation,
            replaces,
            requires,
            RFC1766,
            RFC3066,
            RFC4646,
            RFC5646,
            rights,
            rightsHolder,
            RightsStatement,
            SizeOrDuration,
            source,
            spatial,
            Standard,
            subject,
            tableOfContents,
            temporal,
            TGN,
            title,
            type,
            UDC,
            URI,
            valid,
            W3CDTF,
        }

        /// <summary>
        /// Terms resolved against the hctl namespace; the names go into identifiers as written,
        /// with no attributes.
        /// </summary>
        public enum HCTL
        {
            AdditionalExpectedResponse,
            additionalReturns,
            ExpectedResponse,
            forContentCoding,
            forContentType,
            Form,
            forSubProtocol,
            hasAdditionalOutputSchema,
            hasAnchor,
            hasOperationType,
            hasRelationType,
            hasSizes,
            hasTarget,
            hintsAtMediaType,
            isSuccess,
            Link,
            returns,
        }

        public enum JsonSchema
        {
            allOf,
            anyOf,
            ArraySchema,
            BooleanSchema,
            @const,
            contentEncoding,
            contentMediaType,
            DataSchema,
            @default,
            description,
            @enum,
            exclusiveMaximum,
            exclusiveMinimum,
            format,
            IntegerSchema,
            items,
            maximum,
            maxItems,
            maxLength,
            minimum,
            minItems,
            minLength,
            multipleOf,
            NullSchema,
            NumberSchema,
            ObjectSchema,
            oneOf,
            pattern,
            properties,
            propertyName,
            readOnly,
            @required,
            StringSchema,
            title,
            writeOnly,
        }


        /// <summary>
        /// Two terms resolved against the knxmtct namespace with its own scheme.
        /// </summary>
        public enum KNXMTCT
        {
            Component,
            hasComponentId,
        }

        /// <summary>
        /// No member here carries a Description, so each identifier is the cyteza namespace
        /// followed by the name as written, for example "hasTag".
        /// </summary>
        public enum KNXv1
        {
            Actionpoint,
            actsOn,
            actsOnQualityKind,
            adjusts,
            adjustsQualityKind,
            AnnotatedPoint,
            ApplicationFunction,
            ApplicationProgram,
            applicationProgramData,
            Aspect,
            aspectData,
            Asset,
            assignedTrade,
            Cabinet,
            certificationStatus,
            Channel,
            comment,
            composes,
            comprises,
            containsAsset,
            contractNumber,
            Datapoint,
            Device,
            deviceData,
            dictionaryVersion,
            downloaded,
            dptMajorNumber,
            dptMinorNumber,
            dptSizeInBits,
            electricWiringReference,
            equipLoad,
            Equipment,
            Eventpoint,
            FeatureOfInterest,
            firmwareVersion,
            FunctionalBlock,
            Functionality,
            FunctionPoint,
            functionpointData,
            Gateway,
            groupAddress,
            groups,
            hardwareVersion,
            hasActionpoint,
            hasApplicationFunction,
            hasChannel,
            hasCommunicationLink,
            hasDatapoint,
            hasEquipment,
            hasEventpoint,
            hasFeatureOfInterest,
            hasFunctionalBlock,
            hasFunctionPoint,
            hasLocality,
            hasPart,
            hasPhenomenon,
            hasPoint,
            hasPointFunctionType,
            hasPointInterface,
            hasPointOperation,
            hasPointPriority,
            hasPointType,
            hasProduct,
            hasProtocolMapping,
            hasProxy,
            hasQualityKind,
            hasQualityKindProperty,
            hasQuantity,
            hasTag,
            hosts,
            implements,
            individualAddress,
            Installation,
            installationData,
            installationHints,
            ipv6Multicast,
            isActedOnBy,
            isActedOnByQualityKind,
            isActionpointOf,
            isAdjustedBy,
            isAdjustedByQualityKind,
            isApplicationFunctionOf,
            isApplicationProgramOf,
            isAssetOf,
            isChannelOf,
            isComposedBy,
            isComprisedBy,
            isDatapointOf,
            isEquipmentOf,
            isEventpointOf,
            isFeatureOfInterestOf,
            isFunctionalBlockOf,
            isFunctionPointOf,
            isGroupedBy,
            isImplementedBy,
            isLocalityOf,
            isMeasuredBy,
            isMeasuredByQalityKind,
            isObservedBy,
            isObservedByQualityKind,
            isOperatingForTrade,
            isOperatingOnProtocol,
            isPartOf,
            isPhenomenonOf,
            isPointFunctionTypeOf,
            isPointInterfaceOf,
            isPointOf,
            isPointOperationOf,
            isPointPriorityOf,
            isPointTypeOf,
            isProductOf,
            isProtocolMappingOf,
            isProxyFor,
            isQualityKindOf,
            isQualityKindPropertyOf,
            isQuantityOf,
            isReferencedBy,
            isStatusOf,
            isTagOf,
            Locality,
            Location,
            macVersion,
            manufacturer,
            measures,
            measuresQualityKind,
            mediaType,
            model,
            modified,
            networkLocation,
            nonKNXmappingAddress,
            number,
            ObjectKind,
            observes,
            observesQualityKind,
            operatesForTrade,
            operatesOnProtocol,
            orderNumber,
            Point,
            pointData,
            PointFunctionType,
            PointInterface,
            PointOperation,
            PointPriority,
            PointType,
            Product,
            productData,
            projectInstallationNumber,
            Protocol,
            QualityKind,
            Quantity,
            readable,
            refersTo,
            securityMode,
            serialNumber,
            state,
            status,
            Tag,
            Thing,
            Trade,
            TypedPoint,
            version,
            writeable,
        }

        /// <summary>
        /// Terms under the first loc namespace. KNXv1Loc.Room and KNXv2Loc.Room produce different
        /// identifiers despite the shared prefix, because the namespaces differ.
        /// </summary>
        public enum KNXv1Loc
        {
            Building,
            containsEquipment,
            Floor,
            hasAdjacentLocation,
            hasBuilding,
            hasFloor,
            hasLocation,
            hasLocationUsage,
            hasLowerFloor,
            hasOutside,
            hasRoom,
            hasRoomSegment,
            hasSiteSegment,
            hasSpace,
            hasUpperFloor,
            isBuildingOf,
            isEquipmentOf,
            isFloorOf,
            isLocationOf,
            isLocationUsageOf,
            isLowerFloorOf,
            isOutsideOf,
            isRoomOf,
            isRoomSegmentOf,
            isSiteSegmentOf,
            isSpaceOf,
            Location,
            LocationUsage,
            Outside,
            Room,
            RoomSegment,
            Site,
            SiteSegment,
            Space,
        }

        /// <summary>
        /// Shares its namespace with KNXv1. Names found in both, such as groupAddress or
        /// certificationStatus, give equal strings, though TermCache still stores each enum's
        /// member separately.
        /// </summary>
        public enum KNXv2
        {
            Api,
            ApiCategory,
            CytezaContent,

            actsOnPhenomenonQualityKind,
            adjustsEquipmentQualityKind,
            certificationStatus,
            Channel,
            composes,
            composesInput,
            composesOutput,
            comprises,
            contractNumber,
            datapointType,
            DatapointType,
            datapointTypeData,
            datapointTypeDataField,
            DatapointTypeField,
            dptBitSizeMax,
            dptMajorNumber,
            dptMinorNumber,
            fieldDefault,
            fieldIndex,
            fieldName,
            fieldResolution,
            fieldSize,
            fieldStringSchema,
            fieldType,
            FunctionPoint,
            functionpointData,
            groupAddress,
            hasChannel,
            hasFunctionPoint,
            hasOperationKind,
            hasQualityKind,
            hasTagSet,
            includes,
            includesCounter,
            includesDigit,
            includesDPT,
            includesDPTField,
            includesKVPair,
            includesReservedBit,
            individualAddress,
            installationData,
            installationHints,
            interfaceObjectType,
            interfaceObjectTypeAnnotation,
            ipv6Multicast,
            isApplicableDatapointEnumOf,
            isAssembledWith,
            isChannelOf,
            isComposedBy,
            isComposedByInput,
            isComposedByOutput,
            isComprisedBy,
            isDatapointTypeOf,
            isEquipmentQualityKindAdjustedBy,
            isEquipmentQualityKindMeasuredBy,
            isFunctionPointOf,
            isOperationKindOf,
            isPhenomenonQualityKindActedOnBy,
            isPhenomenonQualityKindObservedBy,
            isQualityKindOf,
            isStatusOf,
            isTagSetOf,
            label,
            macVersion,
            measuresEquipmentQualityKind,
            nonKNXmappingAddress,
            observesPhenomenonQualityKind,
            projectInstallationNumber,
            propertyIdentifier,
            propertyIdentifierAnnotation,
            rangeMax,
            rangeMin,
            securityMode,
            valueAPI,
            valueCYTEZA,
        }

        /// <summary>
        /// Terms under the core namespace, taken verbatim from the member names. Several names also
        /// occur in KNXv1, but they yield different identifiers here because the namespace differs.
        /// </summary>
        public enum KNXv2Core
        {
            /// <summary>The root of the named Kim classes.</summary>
            [System.ComponentModel.Description("Named")]
            kim_Named,
            /// <summary>Terms under the names the Kim broker and serializers use (the broker's root classes are owl:Thing and core:Named).</summary>
            [System.ComponentModel.Description("Named")]
            Address,
            [System.ComponentModel.Description("Thing")]
            CYTEZAThing,
            [System.ComponentModel.Description("dictionaryVersion")]
            CYTEZABuildingVersion,

            CommonCategory,
            CytezaUnit,
            ModuleArchetype,
            Rules,

            Actionpoint,
            ApplicationFunction,
            ApplicationProgram,
            applicationProgramData,
            Aspect,
            Asset,
            Cabinet,
            comment,
            containsAsset,
            Datapoint,
            Device,
            deviceData,
            dictionaryVersion,
            Equipment,
            Eventpoint,
            firmware,
            FunctionalBlock,
            Functionality,
            Gateway,
            groups,
            hardware,
            hasActionpoint,
            hasDatapoint,
            hasEventpoint,
            hasPart,
            hasPoint,
            hasProduct,
            hasProxy,
            hasStatus,
            hosts,
            implements,
            influences,
            Installation,
            isActionpointOf,
            isApplicableFunctionalityOf,
            isApplicationProgramOf,
            isAssetOf,
            isChangedValueOf,
            isDatapointOf,
            isDescriptionOf,
            isEventpointOf,
            isFunctionalBlockOf,
            isGroupedBy,
            isHeartBeatOf,
            isImplementedBy,
            isMetaDataOf,
            isMinimalRepetitionTimeOf,
            isPartOf,
            isPointOf,
            isProductOf,
            isProxyFor,
            isReferencedBy,
            lastDownloaded,
            lastModified,
            Location,
            manufacturer,
            mediaType,
            model,
            number,
            orderNumber,
            overrides,
            Point,
            Product,
            productData,
            readable,
            refersTo,
            serialNumber,
            Software,
            state,
            supportsFunctionalBlock,
            Thing,
            version,
            writable,
        }

        /// <summary>
        /// Terms under the second loc namespace. It differs from KNXv1Loc in members as well as
        /// namespace, for example hasApplicationFunction here.
        /// </summary>
        public enum KNXv2Loc
        {
            Building,
            containsEquipment,
            Floor,
            hasAdjacentLocation,
            hasApplicationFunction,
            hasBuilding,
            hasFloor,
            hasLocation,
            hasLowerFloor,
            hasOutside,
            hasRoom,
            hasRoomSegment,
            hasSiteSegment,
            hasSpace,
            hasUpperFloor,
            isApplicationFunctionOf,
            isBuildingOf,
            isEquipmentOf,
            isFloorOf,
            isLocationOf,
            isOutsideOf,
            isRoomOf,
            isRoomSegmentOf,
            isSiteSegmentOf,
            isSpaceOf,
            Location,
            Outside,
            Room,
            RoomSegment,
            Site,
            SiteSegment,
            Space,
        }

        /// <summary>
        /// hasComponentId also appears in KNXMTCT. The two members yield different identifiers
        /// because each enum resolves to its own namespace.
        /// </summary>
        public enum KNXv2Mac
        {
            hasName,
            /// <summary>Terms under the names the Kim broker and serializers use.</summary>
            [System.ComponentModel.Description("hasComponentId")]
            HasComponentId,
            [System.ComponentModel.Description("macVersion")]
            CYTEZAMacVersion,

            assignedTrade,
            Building,
            Floor,
            hasCardinality,
            hasComponentId,
            macVersion,
            pointName,
            Room,
            Site,
        }

        /// <summary>
        /// Tag terms under the tag namespace. hasTag and Tag also exist in KNXv1, but they resolve
        /// differently here because this enum maps to its own namespace.
        /// </summary>
        public enum KNXv2Tag
        {
            EquipmentQualityKind,
            EquipmentType,
            hasEquipmentType,
            hasLocality,
            hasLocationUsage,
            hasOrigin,
            hasPhenomenonType,
            hasPointFunctionType,
            hasPointInterface,
            hasPointOperation,
            hasQuantityKind,
            hasStateType,
            hasTag,
            isEquipmentTypeOf,
            isLocalityOf,
            isLocationUsageOf,
            isOriginOf,
            isPhenomenonTypeOf,
            isPointFunctionTypeOf,
            isPointInterfaceOf,
            isPointOperationOf,
            isProtocolOperatedBy,
            isQuantityKindOf,
            isStateTypeOf,
            isTagOf,
            isTradeOperatedBy,
            Locality,
            LocationUsage,
            operatesForTrade,
            operatesOnProtocol,
            OperationKind,
            Origin,
            PhenomenonQualityKind,
            PhenomenonType,
            PointFunctionType,
            PointInterface,
            PointOperation,
            Protocol,
            QualityKind,
            QuantityKind,
            relatesToStateType,
            StateType,
            Tag,
            TagSet,
            Trade,
        }

        /// <summary>
        /// Names such as Class, Thing and Nothing are not C# keywords, so they need no @ escape and
        /// appear in identifiers unchanged under the owl namespace.
        /// </summary>
        public enum OWL2
        {
            /// <summary>owl:Thing under the name the runtime classes use.</summary>
            [System.ComponentModel.Description("Thing")]
            owl_Thing,
            /// <summary>Terms under the names the Kim broker uses (its root class is owl:Thing).</summary>
            [System.ComponentModel.Description("Thing")]
            OWLClass,
            [System.ComponentModel.Description("AnnotationProperty")]
            OWLAnnotationProperty,

            AllDifferent,
            AllDisjointClasses,
            AllDisjointProperties,
            allValuesFrom,
            annotatedProperty,
            annotatedSource,
            annotatedTarget,
            Annotation,
            AnnotationProperty,
            assertionProperty,
            AsymmetricProperty,
            Axiom,
            backwardCompatibleWith,
            bottomDataProperty,
            bottomObjectProperty,
            cardinality,
            Class,
            complementOf,
            DataRange,
            datatypeComplementOf,
            DatatypeProperty,
            deprecated,
            DeprecatedClass,
            DeprecatedProperty,
            differentFrom,
            disjointUnionOf,
            disjointWith,
            distinctMembers,
            equivalentClass,
            equivalentProperty,
            FunctionalProperty,
            hasKey,
            hasSelf,
            hasValue,
            imports,
            incompatibleWith,
            intersectionOf,
            InverseFunctionalProperty,
            inverseOf,
            IrreflexiveProperty,
            maxCardinality,
            maxQualifiedCardinality,
            members,
            minCardinality,
            minQualifiedCardinality,
            NamedIndividual,
            NegativePropertyAssertion,
            Nothing,
            ObjectProperty,
            onClass,
            onDataRange,
            onDatatype,
            oneOf,
            onProperties,
            onProperty,
            Ontology,
            OntologyProperty,
            priorVersion,
            propertyChainAxiom,
            propertyDisjointWith,
            qualifiedCardinality,
            ReflexiveProperty,
            Restriction,
            sameAs,
            someValuesFrom,
            sourceIndividual,
            SymmetricProperty,
            targetIndividual,
            targetValue,
            Thing,
            topDataProperty,
            topObjectProperty,
            TransitiveProperty,
            unionOf,
            versionInfo,
            versionIRI,
            withRestrictions,
        }
    }
}
