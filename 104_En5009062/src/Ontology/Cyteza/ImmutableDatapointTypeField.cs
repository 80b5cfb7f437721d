/*
 * Holds one datapoint type field as a read-only entity whose properties are tied to RDF predicates
 * by Iri attributes and numbered by Order attributes. State comes in either through the public
 * constructor, which stores its arguments as given, or through the two copy routines. Each copy
 * routine builds an empty instance with the private constructor and fills it through private
 * setters. Copying runs inside a CopyToEntityScope. The source and target pair is registered
 * first. Then literal values and tagged strings are taken over item by item, while related
 * entities are copied through the scope. Explicit interface members expose the same data under
 * base interface types.
 */
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Common.TaggedString.Interfaces;
using Cyteza.Kim.Kim.Predefined;
using Cyteza.Kim.Common;
using Cyteza.Kim.Kim.Predefined.Owl;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using VDS.RDF;
using Schema.Qudt;

namespace Ontology.Cyteza
{
	/// <summary>
	///  An immutable instance of <see cref="IMutableDatapointTypeField"/>
	/// </summary>
	[Iri("http://schema.cyteza.org/2020/ontology/cyteza#DatapointTypeField")]
	public class ImmutableDatapointTypeField: UniqueKimInstance, IImmutableDatapointTypeField
	{
		#region Fields
		/// <summary>
		/// Pairs of a string and a dotNetRDF INode. Like every collection field here, it is read
		/// back through Required() in its getter, while the nullable scalar fields and unit are
		/// returned exactly as stored.
		/// </summary>
		private IReadOnlyCollection<ValueTuple<string, INode>> additionalproperties;
		private string iri;
		private IReadOnlyCollection<ILanguageTaggedString> description;
		/// <summary>
		/// Nullable: null stands for an absent index and passes through the getter and both copy
		/// methods unchanged.
		/// </summary>
		private long? fieldIndex;
		private string fieldName;
		private float? fieldResolution;
		private long? fieldSize;
		private string fieldStringSchema;
		private string fieldType;
		private IReadOnlyCollection<ILanguageTaggedString> title;
		private IReadOnlyCollection<IImmutableThing> includes;
		/// <summary>
		/// Has the element type of this class itself, so fields can refer to other fields. The copy
		/// methods send these items through the copy scope instead of copying them with a direct
		/// recursive call.
		/// </summary>
		private IReadOnlyCollection<IImmutableDatapointTypeField> includesCounter;
		private IReadOnlyCollection<IImmutableThing> includesDigit;
		private IReadOnlyCollection<IImmutableDatapointType> includesDPT;
		private IReadOnlyCollection<IImmutableDatapointTypeField> includesDPTField;
		private IReadOnlyCollection<IImmutableThing> includesKVPair;
		private IReadOnlyCollection<IImmutableThing> includesReservedBit;
		/// <summary>
		/// The only single-valued relation; both copy methods test it for null before copying, so a
		/// missing unit stays null in the copy.
		/// </summary>
		private IImmutableUnit unit;
		#endregion Fields

		#region Constructors
		/// <summary>
		/// Takes every value positionally in the same order as the fields. No argument is checked
		/// or wrapped, so a null collection is only noticed when its getter runs Required().
		/// </summary>
		public ImmutableDatapointTypeField( IReadOnlyCollection<ValueTuple<string, INode>> additionalproperties, 
			string iri, 
			IReadOnlyCollection<ILanguageTaggedString> description, 
			long? fieldIndex, 
			string fieldName, 
			float? fieldResolution, 
			long? fieldSize, 
			string fieldStringSchema, 
			string fieldType, 
			IReadOnlyCollection<ILanguageTaggedString> title, 
			IReadOnlyCollection<IImmutableThing> includes, 
			IReadOnlyCollection<IImmutableDatapointTypeField> includesCounter, 
			IReadOnlyCollection<IImmutableThing> includesDigit, 
			IReadOnlyCollection<IImmutableDatapointType> includesDPT, 
			IReadOnlyCollection<IImmutableDatapointTypeField> includesDPTField, 
			IReadOnlyCollection<IImmutableThing> includesKVPair, 
			IReadOnlyCollection<IImmutableThing> includesReservedBit, 
			IImmutableUnit unit)
		{
			// References are kept as passed. If a caller hands in a List as IReadOnlyCollection
			// and later changes it, this instance sees the change; the copy methods, by contrast,
			// build fresh arrays of their own.
			this.additionalproperties = additionalproperties;
			this.iri = iri;
			this.description = description;
			this.fieldIndex = fieldIndex;
			this.fieldName = fieldName;
			this.fieldResolution = fieldResolution;
			this.fieldSize = fieldSize;
			this.fieldStringSchema = fieldStringSchema;
			this.fieldType = fieldType;
			this.title = title;
			this.includes = includes;
			this.includesCounter = includesCounter;
			this.includesDigit = includesDigit;
			this.includesDPT = includesDPT;
			this.includesDPTField = includesDPTField;
			this.includesKVPair = includesKVPair;
			this.includesReservedBit = includesReservedBit;
			this.unit = unit;
		}
		#pragma warning disable CS8618
		/// <summary>
		/// Leaves every field at its default, hence the suppressed CS8618 non-nullable warning. It
		/// is used only by the copy methods, which assign all eighteen properties before returning
		/// the instance.
		/// </summary>
		private ImmutableDatapointTypeField()
		{
		}
		#pragma warning restore CS8618
		#endregion Constructors
	
		#region Properties
	
		/// <summary>
		///  All additional named other than defined on this interface which have been added as OWL individuals.
		/// </summary>
		[Iri("http://iot.cyteza.org/_additionalProperties")]
		[Order(110)]
		public IReadOnlyCollection<ValueTuple<string, INode>> _additionalProperties
		{
			get
			{
				// Collection getters pass the stored value through Required() instead of returning
				// it directly. Whatever Required() does with a missing collection therefore
				// happens on read, not at construction.
				return this.additionalproperties.Required(); 
			}

			// Setters are private, and in this class they are called only by the copy methods on a
			// freshly created instance. No member changes an instance after it has been returned.
			private set
			{
				this.additionalproperties = value;
			}			
		}
		/// <summary>
		///  The IRI which was used to construct this entity.
		/// </summary>
		[Iri("http://iot.cyteza.org/_iri")]
		[Order(119)]
		public string _iri
		{
			get
			{
				// The IRI also goes through Required(), unlike FieldName, FieldType and the other
				// plain string properties, which may come back null.
				return this.iri.Required(); 
			}

			private set
			{
				this.iri = value;
			}			
		}
		/// <summary>
		///  A free-text account of the resource.
		/// </summary>
		[Iri("http://purl.org/dc/terms/description")]
		[LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
		[Order(128)]
		public IReadOnlyCollection<ILanguageTaggedString> Description
		{
			get
			{
				return this.description.Required(); 
			}

			private set
			{
				this.description = value;
			}			
		}
		/// <summary>
		///  The index of a datapoint type field, starting with 0.
		/// </summary>
		[Iri("http://schema.cyteza.org/2020/ontology/cyteza#fieldIndex")]
		[LiteralType("http://www.w3.org/2001/XMLSchema#nonNegativeInteger")]
		[Order(138)]
		public long? FieldIndex
		{
			get
			{
				// Returned as stored without Required(): for the scalar properties, null is a
				// normal answer meaning the value was not given.
				return this.fieldIndex; 
			}

			private set
			{
				this.fieldIndex = value;
			}			
		}
		/// <summary>
		///  The name of a datapoint type field.
		/// </summary>
		[Iri("http://schema.cyteza.org/2020/ontology/cyteza#fieldName")]
		[LiteralType("http://www.w3.org/2001/XMLSchema#string")]
		[Order(148)]
		public string FieldName
		{
			get
			{
				return this.fieldName; 
			}

			private set
			{
				this.fieldName = value;
			}			
		}
		/// <summary>
		///  The resolution of a field in compliance with the Qudt standard.
		/// </summary>
		[Iri("http://schema.cyteza.org/2020/ontology/cyteza#fieldResolution")]
		[LiteralType("http://www.w3.org/2001/XMLSchema#float")]
		[Order(158)]
		public float? FieldResolution
		{
			get
			{
				return this.fieldResolution; 
			}

			private set
			{
				this.fieldResolution = value;
			}			
		}
		/// <summary>
		///  The size of a datapoint type field.
		/// </summary>
		[Iri("http://schema.cyteza.org/2020/ontology/cyteza#fieldSize")]
		[LiteralType("http://www.w3.org/2001/XMLSchema#positiveInteger")]
		[Order(168)]
		public long? FieldSize
		{
			get
			{
				return this.fieldSize; 
			}

			private set
			{
				this.fieldSize = value;
			}			
		}
		/// <summary>
		///  The RegEx which compliantly matches the datapoint field string value.
		/// </summary>
		[Iri("http://schema.cyteza.org/2020/ontology/cyteza#fieldStringSchema")]
		[LiteralType("http://www.w3.org/2001/XMLSchema#string")]
		[Order(178)]
		public string FieldStringSchema
		{
			get
			{
				// Kept as a plain string; no regular expression is built from it or matched
				// against it in this class.
				return this.fieldStringSchema; 
			}

			private set
			{
				this.fieldStringSchema = value;
			}			
		}
		/// <summary>
		///  The type of the datapoint type field.
		/// </summary>
		[Iri("http://schema.cyteza.org/2020/ontology/cyteza#fieldType")]
		[LiteralType("http://www.w3.org/2001/XMLSchema#string")]
		[Order(188)]
		public string FieldType
		{
			get
			{
				return this.fieldType; 
			}

			private set
			{
				this.fieldType = value;
			}			
		}
		/// <summary>
		///  A name given to the resource.
		/// </summary>
		[Iri("http://purl.org/dc/terms/title")]
		[LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
		[Order(198)]
		public IReadOnlyCollection<ILanguageTaggedString> Title
		{
			get
			{
				// Same pattern as Description: language-tagged strings read through Required().
				return this.title.Required(); 
			}

			private set
			{
				this.title = value;
			}			
		}
		/// <summary>
		///  The datapoint type field include relation.
		/// </summary>
		[Iri("http://schema.cyteza.org/2020/ontology/cyteza#includes")]
		[Order(208)]
		public IReadOnlyCollection<IImmutableThing> Includes
		{
			get
			{
				return this.includes.Required(); 
			}

			private set
			{
				this.includes = value;
			}			
		}
		/// <summary>
		/// Compiles because IReadOnlyCollection&lt;T&gt; is covariant, so the collection of
		/// immutable things is returned as a collection of the base thing type without copying.
		/// </summary>
		IReadOnlyCollection<IThing> IDatapointTypeField.Includes => this.Includes;

		[Iri("http://schema.cyteza.org/2020/ontology/cyteza#includesCounter")]
		[Order(220)]
		public IReadOnlyCollection<IImmutableDatapointTypeField> IncludesCounter
		{
			get
			{
				return this.includesCounter.Required(); 
			}

			private set
			{
				this.includesCounter = value;
			}			
		}
		IReadOnlyCollection<IDatapointTypeField> IDatapointTypeField.IncludesCounter => this.IncludesCounter;

		[Iri("http://schema.cyteza.org/2020/ontology/cyteza#includesDigit")]
		[Order(232)]
		public IReadOnlyCollection<IImmutableThing> IncludesDigit
		{
			get
			{
				return this.includesDigit.Required(); 
			}

			private set
			{
				this.includesDigit = value;
			}			
		}
		IReadOnlyCollection<IThing> IDatapointTypeField.IncludesDigit => this.IncludesDigit;

		[Iri("http://schema.cyteza.org/2020/ontology/cyteza#includesDPT")]
		[Order(244)]
		public IReadOnlyCollection<IImmutableDatapointType> IncludesDPT
		{
			get
			{
				return this.includesDPT.Required(); 
			}

			private set
			{
				this.includesDPT = value;
			}			
		}
		IReadOnlyCollection<IDatapointType> IDatapointTypeField.IncludesDPT => this.IncludesDPT;

		[Iri("http://schema.cyteza.org/2020/ontology/cyteza#includesDPTField")]
		[Order(256)]
		public IReadOnlyCollection<IImmutableDatapointTypeField> IncludesDPTField
		{
			get
			{
				return this.includesDPTField.Required(); 
			}

			private set
			{
				this.includesDPTField = value;
			}			
		}
		IReadOnlyCollection<IDatapointTypeField> IDatapointTypeField.IncludesDPTField => this.IncludesDPTField;

		[Iri("http://schema.cyteza.org/2020/ontology/cyteza#includesKVPair")]
		[Order(268)]
		public IReadOnlyCollection<IImmutableThing> IncludesKVPair
		{
			get
			{
				return this.includesKVPair.Required(); 
			}

			private set
			{
				this.includesKVPair = value;
			}			
		}
		IReadOnlyCollection<IThing> IDatapointTypeField.IncludesKVPair => this.IncludesKVPair;

		[Iri("http://schema.cyteza.org/2020/ontology/cyteza#includesReservedBit")]
		[Order(280)]
		public IReadOnlyCollection<IImmutableThing> IncludesReservedBit
		{
			get
			{
				return this.includesReservedBit.Required(); 
			}

			private set
			{
				this.includesReservedBit = value;
			}			
		}
		IReadOnlyCollection<IThing> IDatapointTypeField.IncludesReservedBit => this.IncludesReservedBit;

		/// <summary>
		///  Since RDF does not assume unit lists any individual can be a unit.
		/// </summary>
		[Iri("http://qudt.org/schema/qudt/unit")]
		[Order(292)]
		public IImmutableUnit Unit
		{
			get
			{
				// Returned without Required(), so callers must handle a null unit.
				return this.unit; 
			}

			private set
			{
				this.unit = value;
			}			
		}
		IUnit IDatapointTypeField.Unit => this.Unit;

		#region Copy methods
		/// <summary>
		/// Produces a fresh instance with new arrays for every collection. Related entities are
		/// routed through the copy scope, so an entity reached twice, or reached again through a
		/// cycle, can be resolved from the scope's registered copies.
		/// </summary>
		public IImmutableDatapointTypeField CopyToIImmutableDatapointTypeField()
		{
			// Aliasing this as copyFrom_ keeps the body in the same shape as
			// CopyFromIMutableDatapointTypeField below.
			ImmutableDatapointTypeField copyFrom_ = this;
			ImmutableDatapointTypeField copyTo_ = new ImmutableDatapointTypeField();
			// The scope is opened before any nested copy and disposed when the block ends, after
			// copyTo_ is fully filled. Copy calls made from the lambdas below therefore run while
			// this scope is still open.
			using(CopyToEntityScope scope = CopyToEntityScope.GetOrCreateScope())
			{
				// The pair is registered before any related entity is copied. A nested copy that
				// leads back to this field, for example through IncludesDPTField, runs after the
				// pair is already in the scope.
				scope.RegisterCopy(copyFrom_, copyTo_);
				
				// The array is sized from Count and filled by a running counter. With two pairs,
				// the array has length 2 and the counter writes slots 0 and 1, ending at 2. The
				// tuples are placed directly, without going through the scope.
				var copy_additionalproperties = new ValueTuple<string, INode>[copyFrom_._additionalProperties.Count];
				int copyCounter_additionalproperties = 0;
				foreach(var item in copyFrom_._additionalProperties)
					copy_additionalproperties[copyCounter_additionalproperties++] = item;
				// Strings and nullable numbers are assigned as they are; only the entity-valued
				// relations get the scope treatment.
				var copy_iri = copyFrom_._iri;
				var copy_Description = new ILanguageTaggedString[copyFrom_.Description.Count];
				int copyCounter_Description = 0;
				foreach(var item in copyFrom_.Description)
					copy_Description[copyCounter_Description++] = item;
				var copy_FieldIndex = copyFrom_.FieldIndex;
				var copy_FieldName = copyFrom_.FieldName;
				var copy_FieldResolution = copyFrom_.FieldResolution;
				var copy_FieldSize = copyFrom_.FieldSize;
				var copy_FieldStringSchema = copyFrom_.FieldStringSchema;
				var copy_FieldType = copyFrom_.FieldType;
				var copy_Title = new ILanguageTaggedString[copyFrom_.Title.Count];
				int copyCounter_Title = 0;
				foreach(var item in copyFrom_.Title)
					copy_Title[copyCounter_Title++] = item;
				// Each related entity is passed to CopyOrReturnExistingCopy together with a lambda
				// that would produce a new copy of it. Order within the array follows the source
				// enumeration.
				var copy_Includes = new IImmutableThing[copyFrom_.Includes.Count];
				int copyCounter_Includes = 0;
				foreach(var item in copyFrom_.Includes)
					copy_Includes[copyCounter_Includes++] = scope.CopyOrReturnExistingCopy(item, () => item.CopyToIImmutableThing());
				var copy_IncludesCounter = new IImmutableDatapointTypeField[copyFrom_.IncludesCounter.Count];
				int copyCounter_IncludesCounter = 0;
				foreach(var item in copyFrom_.IncludesCounter)
					copy_IncludesCounter[copyCounter_IncludesCounter++] = scope.CopyOrReturnExistingCopy(item, () => item.CopyToIImmutableDatapointTypeField());
				var copy_IncludesDigit = new IImmutableThing[copyFrom_.IncludesDigit.Count];
				int copyCounter_IncludesDigit = 0;
				foreach(var item in copyFrom_.IncludesDigit)
					copy_IncludesDigit[copyCounter_IncludesDigit++] = scope.CopyOrReturnExistingCopy(item, () => item.CopyToIImmutableThing());
				var copy_IncludesDPT = new IImmutableDatapointType[copyFrom_.IncludesDPT.Count];
				int copyCounter_IncludesDPT = 0;
				foreach(var item in copyFrom_.IncludesDPT)
					copy_IncludesDPT[copyCounter_IncludesDPT++] = scope.CopyOrReturnExistingCopy(item, () => item.CopyToIImmutableDatapointType());
				var copy_IncludesDPTField = new IImmutableDatapointTypeField[copyFrom_.IncludesDPTField.Count];
				int copyCounter_IncludesDPTField = 0;
				foreach(var item in copyFrom_.IncludesDPTField)
					copy_IncludesDPTField[copyCounter_IncludesDPTField++] = scope.CopyOrReturnExistingCopy(item, () => item.CopyToIImmutableDatapointTypeField());
				var copy_IncludesKVPair = new IImmutableThing[copyFrom_.IncludesKVPair.Count];
				int copyCounter_IncludesKVPair = 0;
				foreach(var item in copyFrom_.IncludesKVPair)
					copy_IncludesKVPair[copyCounter_IncludesKVPair++] = scope.CopyOrReturnExistingCopy(item, () => item.CopyToIImmutableThing());
				var copy_IncludesReservedBit = new IImmutableThing[copyFrom_.IncludesReservedBit.Count];
				int copyCounter_IncludesReservedBit = 0;
				foreach(var item in copyFrom_.IncludesReservedBit)
					copy_IncludesReservedBit[copyCounter_IncludesReservedBit++] = scope.CopyOrReturnExistingCopy(item, () => item.CopyToIImmutableThing());
				// The null test comes first, because the lambda dereferences Unit and an absent
				// unit is allowed.
				var copy_Unit = copyFrom_.Unit == null ? null : scope.CopyOrReturnExistingCopy(copyFrom_.Unit, () => copyFrom_.Unit.CopyToIImmutableUnit());
				
				// Each filled array is wrapped in a ReadOnlyCollection. The arrays are locals, so
				// no other code holds a reference through which the copy's contents could change.
				copyTo_._additionalProperties = new System.Collections.ObjectModel.ReadOnlyCollection<ValueTuple<string, INode>>(copy_additionalproperties); 
				copyTo_._iri = copy_iri; 
				copyTo_.Description = new System.Collections.ObjectModel.ReadOnlyCollection<ILanguageTaggedString>(copy_Description); 
				copyTo_.FieldIndex = copy_FieldIndex; 
				copyTo_.FieldName = copy_FieldName; 
				copyTo_.FieldResolution = copy_FieldResolution; 
				copyTo_.FieldSize = copy_FieldSize; 
				copyTo_.FieldStringSchema = copy_FieldStringSchema; 
				copyTo_.FieldType = copy_FieldType; 
				copyTo_.Title = new System.Collections.ObjectModel.ReadOnlyCollection<ILanguageTaggedString>(copy_Title); 
				copyTo_.Includes = new System.Collections.ObjectModel.ReadOnlyCollection<IImmutableThing>(copy_Includes); 
				copyTo_.IncludesCounter = new System.Collections.ObjectModel.ReadOnlyCollection<IImmutableDatapointTypeField>(copy_IncludesCounter); 
				copyTo_.IncludesDigit = new System.Collections.ObjectModel.ReadOnlyCollection<IImmutableThing>(copy_IncludesDigit); 
				copyTo_.IncludesDPT = new System.Collections.ObjectModel.ReadOnlyCollection<IImmutableDatapointType>(copy_IncludesDPT); 
				copyTo_.IncludesDPTField = new System.Collections.ObjectModel.ReadOnlyCollection<IImmutableDatapointTypeField>(copy_IncludesDPTField); 
				copyTo_.IncludesKVPair = new System.Collections.ObjectModel.ReadOnlyCollection<IImmutableThing>(copy_IncludesKVPair); 
				copyTo_.IncludesReservedBit = new System.Collections.ObjectModel.ReadOnlyCollection<IImmutableThing>(copy_IncludesReservedBit); 
				copyTo_.Unit = copy_Unit;
				
				// Returning inside the using block means the scope is disposed after copyTo_ is
				// complete but before the caller receives it.
				return copyTo_;
			}
		}
		/// <summary>
		/// Hands this instance to the mutable class's static copy factory; no state is shared with
		/// the returned object through this method.
		/// </summary>
		public IMutableDatapointTypeField CopyToIMutableDatapointTypeField()
		{
			return MutableDatapointTypeField.CopyFromIImmutableDatapointTypeField(this);
		}
		/// <summary>
		/// Routes the copy methods of the inherited interfaces to the two typed methods above, so
		/// every copy request yields a datapoint type field copy rather than a plain thing.
		/// </summary>
		En5009062.Core.IImmutableThing En5009062.Core.IImmutableThing.CopyToIImmutableThing() => this.CopyToIImmutableDatapointTypeField();
		En5009062.Core.IMutableThing En5009062.Core.IImmutableThing.CopyToIMutableThing() => this.CopyToIMutableDatapointTypeField();
		IImmutableThing global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIImmutableThing() => this.CopyToIImmutableDatapointTypeField();
		IMutableThing global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIMutableThing() => this.CopyToIMutableDatapointTypeField();
		ICodeGeneratedImmutableEntity ICodeGeneratedImmutableEntity.CopyToImmutableEntity() => this.CopyToIImmutableDatapointTypeField();
		ICodeGeneratedMutableEntity ICodeGeneratedImmutableEntity.CopyToMutableEntity() => this.CopyToIMutableDatapointTypeField();		
		/// <summary>
		/// Builds an immutable copy from a mutable field. It mirrors
		/// CopyToIImmutableDatapointTypeField, but related items may be of either the mutable or
		/// the immutable kind.
		/// </summary>
		internal static IImmutableDatapointTypeField CopyFromIMutableDatapointTypeField(IMutableDatapointTypeField copyFrom)
		{
			ImmutableDatapointTypeField copyTo_ = new ImmutableDatapointTypeField();
			using(CopyToEntityScope scope = CopyToEntityScope.GetOrCreateScope())
			{
				// The mutable source object is registered against the new copy, so nested copies
				// that lead back to the same mutable source run after the pair is in the scope.
				scope.RegisterCopy(copyFrom, copyTo_);
				
				var copy_additionalproperties = new ValueTuple<string, INode>[copyFrom._additionalProperties.Count];
				int copyCounter_additionalproperties = 0;
				foreach(var item in copyFrom._additionalProperties)
					copy_additionalproperties[copyCounter_additionalproperties++] = item;
				var copy_iri = copyFrom._iri;
				var copy_Description = new ILanguageTaggedString[copyFrom.Description.Count];
				int copyCounter_Description = 0;
				foreach(var item in copyFrom.Description)
					copy_Description[copyCounter_Description++] = item;
				var copy_FieldIndex = copyFrom.FieldIndex;
				var copy_FieldName = copyFrom.FieldName;
				var copy_FieldResolution = copyFrom.FieldResolution;
				var copy_FieldSize = copyFrom.FieldSize;
				var copy_FieldStringSchema = copyFrom.FieldStringSchema;
				var copy_FieldType = copyFrom.FieldType;
				var copy_Title = new ILanguageTaggedString[copyFrom.Title.Count];
				int copyCounter_Title = 0;
				foreach(var item in copyFrom.Title)
					copy_Title[copyCounter_Title++] = item;
				var copy_Includes = new IImmutableThing[copyFrom.Includes.Count];
				int copyCounter_Includes = 0;
				// Mutable items are converted through their own immutable-copy method. Anything
				// else is cast with as to the immutable interface and passed through
				// InvalidOperationWhenNull before being copied, so an item of neither kind is not
				// copied silently.
				foreach(var item in copyFrom.Includes)
					copy_Includes[copyCounter_Includes++] = scope.CopyOrReturnExistingCopy(item, () => item is IMutableThing item_ ? item_.CopyToIImmutableThing() : (item as IImmutableThing).InvalidOperationWhenNull().CopyToIImmutableThing());
				var copy_IncludesCounter = new IImmutableDatapointTypeField[copyFrom.IncludesCounter.Count];
				int copyCounter_IncludesCounter = 0;
				foreach(var item in copyFrom.IncludesCounter)
					copy_IncludesCounter[copyCounter_IncludesCounter++] = scope.CopyOrReturnExistingCopy(item, () => item is IMutableDatapointTypeField item_ ? item_.CopyToIImmutableDatapointTypeField() : (item as IImmutableDatapointTypeField).InvalidOperationWhenNull().CopyToIImmutableDatapointTypeField());
				var copy_IncludesDigit = new IImmutableThing[copyFrom.IncludesDigit.Count];
				int copyCounter_IncludesDigit = 0;
				foreach(var item in copyFrom.IncludesDigit)
					copy_IncludesDigit[copyCounter_IncludesDigit++] = scope.CopyOrReturnExistingCopy(item, () => item is IMutableThing item_ ? item_.CopyToIImmutableThing() : (item as IImmutableThing).InvalidOperationWhenNull().CopyToIImmutableThing());
				var copy_IncludesDPT = new IImmutableDatapointType[copyFrom.IncludesDPT.Count];
				int copyCounter_IncludesDPT = 0;
				foreach(var item in copyFrom.IncludesDPT)
					copy_IncludesDPT[copyCounter_IncludesDPT++] = scope.CopyOrReturnExistingCopy(item, () => item is IMutableDatapointType item_ ? item_.CopyToIImmutableDatapointType() : (item as IImmutableDatapointType).InvalidOperationWhenNull().CopyToIImmutableDatapointType());
				var copy_IncludesDPTField = new IImmutableDatapointTypeField[copyFrom.IncludesDPTField.Count];
				int copyCounter_IncludesDPTField = 0;
				foreach(var item in copyFrom.IncludesDPTField)
					copy_IncludesDPTField[copyCounter_IncludesDPTField++] = scope.CopyOrReturnExistingCopy(item, () => item is IMutableDatapointTypeField item_ ? item_.CopyToIImmutableDatapointTypeField() : (item as IImmutableDatapointTypeField).InvalidOperationWhenNull().CopyToIImmutableDatapointTypeField());
				var copy_IncludesKVPair = new IImmutableThing[copyFrom.IncludesKVPair.Count];
				int copyCounter_IncludesKVPair = 0;
				foreach(var item in copyFrom.IncludesKVPair)
					copy_IncludesKVPair[copyCounter_IncludesKVPair++] = scope.CopyOrReturnExistingCopy(item, () => item is IMutableThing item_ ? item_.CopyToIImmutableThing() : (item as IImmutableThing).InvalidOperationWhenNull().CopyToIImmutableThing());
				var copy_IncludesReservedBit = new IImmutableThing[copyFrom.IncludesReservedBit.Count];
				int copyCounter_IncludesReservedBit = 0;
				foreach(var item in copyFrom.IncludesReservedBit)
					copy_IncludesReservedBit[copyCounter_IncludesReservedBit++] = scope.CopyOrReturnExistingCopy(item, () => item is IMutableThing item_ ? item_.CopyToIImmutableThing() : (item as IImmutableThing).InvalidOperationWhenNull().CopyToIImmutableThing());
				// Same mutable-or-immutable test as the collections, applied only when a unit is
				// present; otherwise the copy's unit is null.
				var copy_Unit = copyFrom.Unit != null ? scope.CopyOrReturnExistingCopy(copyFrom.Unit, () => copyFrom.Unit is IMutableUnit item_ ? item_.CopyToIImmutableUnit() : (copyFrom.Unit as IImmutableUnit).InvalidOperationWhenNull().CopyToIImmutableUnit()) : null;
				
				copyTo_._additionalProperties = new System.Collections.ObjectModel.ReadOnlyCollection<ValueTuple<string, INode>>(copy_additionalproperties); 
				copyTo_._iri = copy_iri; 
				copyTo_.Description = new System.Collections.ObjectModel.ReadOnlyCollection<ILanguageTaggedString>(copy_Description); 
				copyTo_.FieldIndex = copy_FieldIndex; 
				copyTo_.FieldName = copy_FieldName; 
				copyTo_.FieldResolution = copy_FieldResolution; 
				copyTo_.FieldSize = copy_FieldSize; 
				copyTo_.FieldStringSchema = copy_FieldStringSchema; 
				copyTo_.FieldType = copy_FieldType; 
				copyTo_.Title = new System.Collections.ObjectModel.ReadOnlyCollection<ILanguageTaggedString>(copy_Title); 
				copyTo_.Includes = new System.Collections.ObjectModel.ReadOnlyCollection<IImmutableThing>(copy_Includes); 
				copyTo_.IncludesCounter = new System.Collections.ObjectModel.ReadOnlyCollection<IImmutableDatapointTypeField>(copy_IncludesCounter); 
				copyTo_.IncludesDigit = new System.Collections.ObjectModel.ReadOnlyCollection<IImmutableThing>(copy_IncludesDigit); 
				copyTo_.IncludesDPT = new System.Collections.ObjectModel.ReadOnlyCollection<IImmutableDatapointType>(copy_IncludesDPT); 
				copyTo_.IncludesDPTField = new System.Collections.ObjectModel.ReadOnlyCollection<IImmutableDatapointTypeField>(copy_IncludesDPTField); 
				copyTo_.IncludesKVPair = new System.Collections.ObjectModel.ReadOnlyCollection<IImmutableThing>(copy_IncludesKVPair); 
				copyTo_.IncludesReservedBit = new System.Collections.ObjectModel.ReadOnlyCollection<IImmutableThing>(copy_IncludesReservedBit); 
				copyTo_.Unit = copy_Unit; 
				
				// As in the other copy method, the scope closes only after all properties of the
				// new instance have been set.
				return copyTo_;
			}
		}
		#endregion Copy methods
		#endregion Properties
	}
}
