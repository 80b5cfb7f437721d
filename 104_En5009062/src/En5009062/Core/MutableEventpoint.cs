/*
 * Holds an eventpoint as editable lists of extra RDF node pairs, comments, descriptions and titles
 * plus an IRI string, and converts it to and from its immutable counterpart. Each public property
 * reads its backing field through NullableHelper.Required and writes it directly. The read-only
 * interface views wrap the current list in a new List on every access, so a caller holding one
 * keeps a snapshot that later Add or Remove calls don't change. The copy methods open a
 * CopyToEntityScope, register the source and target pair, then build fresh lists from the source
 * before assigning them, so the two instances never share a list object.
 */
using Cyteza.Kim.Common;
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Kim.Predefined;
using Cyteza.Kim.Common.TaggedString.Interfaces;
using System.Collections.Generic;
using VDS.RDF;

namespace En5009062.Core
{
	[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#Eventpoint")]
	public class MutableEventpoint : UniqueKimInstance, IMutableEventpoint
	{
		/// <summary>
		/// Stores the given lists by reference, not as copies, so later changes the caller makes
		/// through those same lists show up in this instance.
		/// </summary>
		public MutableEventpoint(
			IList<(string,INode)> additionalproperties,
			string iri,
			IList<string> comment,
			IList<ILanguageTaggedString> description,
			IList<ILanguageTaggedString> title)
		{
			this.additionalproperties = additionalproperties;
			this.iri = iri;
			this.comment = comment;
			this.description = description;
			this.title = title;
		}

		/// <summary>
		/// Leaves every field null; only the copy methods in this class call it, and they set all
		/// five properties before returning the instance.
		/// </summary>
		MutableEventpoint(
		)
		{
		}

		IList<(string,INode)> additionalproperties;
		string iri;
		IList<string> comment;
		IList<ILanguageTaggedString> description;
		IList<ILanguageTaggedString> title;

		[Order(58)]
		[Iri("http://iot.cyteza.org/_additionalProperties")]
		public IList<(string,INode)> _additionalProperties
		{
			get
			{
				return NullableHelper.Required(additionalproperties, default(string));
			}

			set
			{
				additionalproperties = value;
			}
		}

		IReadOnlyCollection<(string ,INode)> IThing._additionalProperties => new List<(string ,INode)>(_additionalProperties);

		[Order(70)]
		[Iri("http://iot.cyteza.org/_iri")]
		public string _iri
		{
			get
			{
				return NullableHelper.Required(iri, default(string));
			}

			set
			{
				iri = value;
			}
		}

		string IThing._iri => _iri;

		[Order(82)]
		[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#comment")]
		[LiteralType("http://www.w3.org/2001/XMLSchema#string")]
		public IList<string> Comment
		{
			get
			{
				return NullableHelper.Required(comment, default(string));
			}

			set
			{
				comment = value;
			}
		}

		IReadOnlyCollection<string> IPoint.Comment => new List<string>(Comment);

		[Order(95)]
		[Iri("http://purl.org/dc/terms/description")]
		[LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
		public IList<ILanguageTaggedString> Description
		{
			get
			{
				return NullableHelper.Required(description, default(string));
			}

			set
			{
				description = value;
			}
		}

		IReadOnlyCollection<ILanguageTaggedString> IThing.Description => new List<ILanguageTaggedString>(Description);

		[Order(108)]
		[Iri("http://purl.org/dc/terms/title")]
		[LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
		public IList<ILanguageTaggedString> Title
		{
			get
			{
				return NullableHelper.Required(title, default(string));
			}

			set
			{
				title = value;
			}
		}

		IReadOnlyCollection<ILanguageTaggedString> IThing.Title => new List<ILanguageTaggedString>(Title);

		/// <summary>
		/// Returns a new mutable instance whose four lists are new List copies of this one's, so
		/// adding or removing items on either side leaves the other untouched, while the list
		/// elements themselves are shared references.
		/// </summary>
		public IMutableEventpoint CopyToIMutableEventpoint()
		{
			MutableEventpoint copyTo = this;
			MutableEventpoint copyFrom = new MutableEventpoint();
			// Registers this instance together with its new copy before any field is read; the
			// using block disposes the scope when the return leaves it.
			using (CopyToEntityScope scope = CopyToEntityScope.GetOrCreateScope())
			{
				scope.RegisterCopy(copyTo,copyFrom);
				IList<(string,INode)> field_additionalProperties = new List<(string,INode)>(copyTo._additionalProperties);
				string field_iri = copyTo._iri;
				IList<string> field_comment = new List<string>(copyTo.Comment);
				IList<ILanguageTaggedString> field_description = new List<ILanguageTaggedString>(copyTo.Description);
				IList<ILanguageTaggedString> field_title = new List<ILanguageTaggedString>(copyTo.Title);

				copyFrom._additionalProperties = field_additionalProperties;
				copyFrom._iri = field_iri;
				copyFrom.Comment = field_comment;
				copyFrom.Description = field_description;
				copyFrom.Title = field_title;

				return copyFrom;

			}

		}
		public IImmutableEventpoint CopyToIImmutableEventpoint()
		{
			// Delegates to ImmutableEventpoint.CopyFromIMutableEventpoint, which builds the
			// immutable form from this instance's current properties.
			return ImmutableEventpoint.CopyFromIMutableEventpoint(this);
		}
		/// <summary>
		/// These explicit interface members route every base-interface copy request to the two
		/// eventpoint copy methods, so a copy requested through a base type is still an eventpoint.
		/// </summary>
		IImmutablePoint IMutablePoint.CopyToIImmutablePoint() => CopyToIImmutableEventpoint();

		IMutablePoint IMutablePoint.CopyToIMutablePoint() => CopyToIMutableEventpoint();

		IImmutableThing IMutableThing.CopyToIImmutableThing() => CopyToIImmutableEventpoint();

		IMutableThing IMutableThing.CopyToIMutableThing() => CopyToIMutableEventpoint();

		Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing Cyteza.Kim.Kim.Predefined.Owl.IMutableThing.CopyToIImmutableThing() => CopyToIImmutableEventpoint();

		Cyteza.Kim.Kim.Predefined.Owl.IMutableThing Cyteza.Kim.Kim.Predefined.Owl.IMutableThing.CopyToIMutableThing() => CopyToIMutableEventpoint();

		ICodeGeneratedImmutableEntity ICodeGeneratedMutableEntity.CopyToImmutableEntity() => CopyToIImmutableEventpoint();

		ICodeGeneratedMutableEntity ICodeGeneratedMutableEntity.CopyToMutableEntity() => CopyToIMutableEventpoint();



		/// <summary>
		/// Works like CopyToIMutableEventpoint in the other direction: it reads each property of
		/// the immutable source, copies its collections into new lists and assigns them to a fresh
		/// instance made with the empty constructor.
		/// </summary>
		internal static IMutableEventpoint CopyFromIImmutableEventpoint(IImmutableEventpoint copyFrom)
		{
			MutableEventpoint copyTo = new MutableEventpoint();
			using (CopyToEntityScope scope = CopyToEntityScope.GetOrCreateScope())
			{
				scope.RegisterCopy(copyFrom,copyTo);
				IList<(string,INode)> field_additionalProperties = new List<(string,INode)>(copyFrom._additionalProperties);
				string field_iri = copyFrom._iri;
				IList<string> field_comment = new List<string>(copyFrom.Comment);
				IList<ILanguageTaggedString> field_description = new List<ILanguageTaggedString>(copyFrom.Description);
				IList<ILanguageTaggedString> field_title = new List<ILanguageTaggedString>(copyFrom.Title);

				copyTo._additionalProperties = field_additionalProperties;
				copyTo._iri = field_iri;
				copyTo.Comment = field_comment;
				copyTo.Description = field_description;
				copyTo.Title = field_title;

				return copyTo;

			}
		}
	}
}
