/*
 * Holds a changeable location-usage record with four values: extra name/node pairs, an identifier
 * string, and description and title lists of language-tagged strings. Each public property carries
 * an IRI and an order attribute for mapping. Reads through the IThing interface return fresh list
 * snapshots. The copy methods build new lists for a mutable copy, and hand conversion to the
 * immutable form to ImmutableLocationUsage.
 */
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Kim.Predefined;
using System;
using System.Collections.Generic;
using En5009062.Core;
using Cyteza.Kim.Kim.Predefined.Owl;
using VDS.RDF;
using Cyteza.Kim.Common.TaggedString.Interfaces;
using Cyteza.Kim.Common;

namespace En5009062.Tag
{
  [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#LocationUsage")]
  public class MutableLocationUsage : UniqueKimInstance, IMutableLocationUsage
  {
    /// <summary>
    /// Keeps the given list references as they are, without copying them, so later changes the
    /// caller makes to those lists show through this instance.
    /// </summary>
    public MutableLocationUsage(IList<ValueTuple<string, INode>> additionalproperties, string iri, IList<ILanguageTaggedString> description, IList<ILanguageTaggedString> title)
    {
      this.additionalproperties = additionalproperties;
      this.iri = iri;
      this.description = description;
      this.title = title;
    }
    /// <summary>
    /// Leaves all four fields null. Both copy methods set every one of them right after calling
    /// this.
    /// </summary>
    private MutableLocationUsage()
    {}
    /// <summary>
    /// Each read builds a new list from the current contents. A caller of the interface view
    /// therefore gets a snapshot: changing it does not alter this instance, and later changes here
    /// do not reach it.
    /// </summary>
    IReadOnlyCollection<(string, INode)> En5009062.Core.IThing._additionalProperties
    {
      get {
        return new List<(string, INode)>(_additionalProperties);
      }
    }
    [Order(54)]
    [Iri("http://iot.cyteza.org/_additionalProperties")]
    public IList<(string, INode)> _additionalProperties
    {
      get {
        // The stored field is passed through NullableHelper.Required instead of being returned
        // directly. The setter below stores any value, null included, with no check.
        return NullableHelper.Required(additionalproperties, default, 58);
      }
      set => additionalproperties = value;
    }
    /// <summary>
    /// Returns the same string as the public property; a string cannot be changed, so no copy is
    /// needed.
    /// </summary>
    string En5009062.Core.IThing._iri => _iri;
    [Order(66)]
    [Iri("http://iot.cyteza.org/_iri")]
    public string _iri
    {
      get {
        return NullableHelper.Required(iri, default, 70);
      }
      set => iri = value;
    }
    /// <summary>
    /// Uses the same snapshot approach as the additional-properties view, so the returned
    /// collection is detached from the stored list.
    /// </summary>
    IReadOnlyCollection<ILanguageTaggedString> En5009062.Core.IThing.Description
    {
      get {
        return new List<ILanguageTaggedString>(Description);
      }
    }
    [Order(78)]
    [Iri("http://purl.org/dc/terms/description")]
    [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
    public IList<ILanguageTaggedString> Description
    {
      get {
        return NullableHelper.Required(description, default, 83);
      }
      set => description = value;
    }
    IReadOnlyCollection<ILanguageTaggedString> En5009062.Core.IThing.Title
    {
      get {
        return new List<ILanguageTaggedString>(Title);
      }
    }
    [Order(91)]
    [Iri("http://purl.org/dc/terms/title")]
    [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
    public IList<ILanguageTaggedString> Title
    {
      get {
        return NullableHelper.Required(title, default, 96);
      }
      set => title = value;
    }
    #region Copy constructor related methods with explicit interface implementation
    /// <summary>
    /// The new lists are separate, but their elements are shared. For example, a Title list holding
    /// two tagged strings gives the copy its own two-item list with the same two objects. Adding to
    /// either list leaves the other unchanged.
    /// </summary>
    public IMutableLocationUsage CopyToIMutableLocationUsage()
    {
      MutableLocationUsage copyFrom = this;
      MutableLocationUsage copyTo = new MutableLocationUsage();
      using(CopyToEntityScope copyToEntityScope = CopyToEntityScope.GetOrCreateScope())
      {
        // The source/copy pair is registered before any value is read. The using block disposes
        // the scope when the method returns.
        copyToEntityScope.RegisterCopy(copyFrom, copyTo);
        var _additionalProperties = new List<(string, INode)>(copyFrom._additionalProperties);
        var _iri = copyFrom._iri;
        var Description = new List<ILanguageTaggedString>(copyFrom.Description);
        var Title = new List<ILanguageTaggedString>(copyFrom.Title);
        copyTo._additionalProperties = _additionalProperties;
        copyTo._iri = _iri;
        copyTo.Description = Description;
        copyTo.Title = Title;
        return copyTo;
      }
    }
    public IImmutableLocationUsage CopyToIImmutableLocationUsage()
    {
      return ImmutableLocationUsage.CopyFromIMutableLocationUsage(this);
    }
    /// <summary>
    /// Each explicit copy member of the base interfaces forwards to one of the two typed copy
    /// methods, so a copy made through any of these interfaces gives the same result.
    /// </summary>
    IImmutableTag IMutableTag.CopyToIImmutableTag() => CopyToIImmutableLocationUsage();
    IMutableTag IMutableTag.CopyToIMutableTag() => CopyToIMutableLocationUsage();
    En5009062.Core.IImmutableThing En5009062.Core.IMutableThing.CopyToIImmutableThing() => CopyToIImmutableLocationUsage();
    En5009062.Core.IMutableThing En5009062.Core.IMutableThing.CopyToIMutableThing() => CopyToIMutableLocationUsage();
    global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing.CopyToIImmutableThing() => CopyToIImmutableLocationUsage();
    global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing.CopyToIMutableThing() => CopyToIMutableLocationUsage();
    ICodeGeneratedImmutableEntity ICodeGeneratedMutableEntity.CopyToImmutableEntity() => CopyToIImmutableLocationUsage();
    ICodeGeneratedMutableEntity ICodeGeneratedMutableEntity.CopyToMutableEntity() => CopyToIMutableLocationUsage();
    #endregion
    /// <summary>
    /// Works like CopyToIMutableLocationUsage but reads from an immutable source. Because it is
    /// internal, only code in this assembly can call it.
    /// </summary>
    internal static IMutableLocationUsage CopyFromIImmutableLocationUsage(IImmutableLocationUsage copyFrom)
    {
      MutableLocationUsage copyTo = new MutableLocationUsage();
      using(CopyToEntityScope copyToEntityScope = CopyToEntityScope.GetOrCreateScope())
      {
        copyToEntityScope.RegisterCopy(copyFrom, copyTo);
        var _additionalProperties = new List<(string, INode)>(copyFrom._additionalProperties);
        var _iri = copyFrom._iri;
        var Description = new List<ILanguageTaggedString>(copyFrom.Description);
        var Title = new List<ILanguageTaggedString>(copyFrom.Title);
        copyTo._additionalProperties = _additionalProperties;
        copyTo._iri = _iri;
        copyTo.Description = Description;
        copyTo.Title = Title;
        return copyTo;
      }
    }
    /// <summary>
    /// The constructor and the property setters write these fields directly.
    /// </summary>
    private IList<(string, INode)> additionalproperties;
    private string iri;
    private IList<ILanguageTaggedString> description;
    private IList<ILanguageTaggedString> title;
  }
}
