/*
 * Models a generated union type that is emitted only as an interface, with no backing class and no
 * IRI. The interface name comes from interfacePropertyType and the class name from
 * concretePropertyType, each stripped of '?' and placed in the configured unions namespace. The
 * interface side always implements the root entity, Kim entity and mutable/immutable marker
 * interfaces and depends on their namespaces, while every class-side list is empty. The getters
 * keep no cached state and build a new collection on every access.
 */
using System.Collections.Generic;
using System.Linq;
using Cyteza.Kim.Common;
using Cyteza.Kim.Common.Rfc3987;
using Cyteza.Kim.KimGenerator.Config;
using Cyteza.Kim.KimGenerator.CodeGeneration.Models.Properties.Types;

namespace Cyteza.Kim.KimGenerator.CodeGeneration.Models
{
  public class GeneratedUnionClassTemplate : ClassTemplate
  {
    private readonly IEnumerable<KimTypeTemplate> kimTypeTemplates;
    private readonly IPropertyType interfacePropertyType;
    private readonly IPropertyType concretePropertyType;

    /// <summary>
    /// Stores the arguments as given; the name getters later read the two property types on each
    /// access.
    /// </summary>
    public GeneratedUnionClassTemplate(IEnumerable<KimTypeTemplate> kimTypeTemplates, IPropertyType interfacePropertyType, IPropertyType concretePropertyType)
    {
      this.kimTypeTemplates = kimTypeTemplates;
      this.interfacePropertyType = interfacePropertyType;
      this.concretePropertyType = concretePropertyType;
    }

    public override Iri? Iri
    {
      // Unions are not bound to an IRI, matching HasIriAnnotation returning false.
      get { return null; }
    }

    public override ClassName ClassName
    {
      get 
      {
        // For a collection property, the class is named after the element type, not the
        // collection, so a list of a union yields the union's own name.
        IUnqualifiedType unqualifiedType = concretePropertyType.UnqualifiedType;
        if (concretePropertyType is CollectionPropertyType ccollpt)
        {
          unqualifiedType = (ccollpt.UnqualifiedType as UnqualifiedCollectionType).Required().UnqualifiedBaseType;
        };
        // Replace drops every '?', so a nullable "Foo?" becomes "Foo" in the agnostic, mutable and
        // immutable names alike, and all three namespaces are the same unions namespace.
        return ClassName.WithNameSpace(new UnqualifiedName(unqualifiedType.AgnosticType.Replace("?", string.Empty), unqualifiedType.MutableType.Replace("?", string.Empty), unqualifiedType.ImmutableType.Replace("?", string.Empty)), NamespaceConfig.UnionsNamespace, NamespaceConfig.UnionsNamespace, NamespaceConfig.UnionsNamespace);
      }
    }

    public override InterfaceName InterfaceName
    {
      get 
      {
        // Mirrors ClassName but reads interfacePropertyType, so the interface and class names can
        // differ.
        IUnqualifiedType unqualifiedType = interfacePropertyType.UnqualifiedType;
        if (interfacePropertyType is CollectionPropertyType collpt)
        {
          unqualifiedType = (collpt.UnqualifiedType as UnqualifiedCollectionType).Required().UnqualifiedBaseType;
        };
        return InterfaceName.WithNameSpace(new UnqualifiedName(unqualifiedType.AgnosticType.Replace("?", string.Empty), unqualifiedType.MutableType.Replace("?", string.Empty), unqualifiedType.ImmutableType.Replace("?", string.Empty)), NamespaceConfig.UnionsNamespace, NamespaceConfig.UnionsNamespace, NamespaceConfig.UnionsNamespace);
      }
    }

    public override string FolderPath
    {
      // Maps the namespace to a relative folder, e.g. "A.B.Unions" becomes "A/B/Unions" where the
      // separator is '/'.
      get { return NamespaceConfig.UnionsNamespace.Value.Replace('.', System.IO.Path.DirectorySeparatorChar); }
    }

    public override ImplementedClass ImplementedClass
    {
      // No class is generated for a union, consistent with IsOnlyInterface being true.
      get { return null; }
    }

    public override IReadOnlyCollection<ImplementedInterface> ImplementedInterfacesForInterface
    {
      get
      {
        // The three configured base interfaces, created afresh on each call.
        return new List<ImplementedInterface>
        {
          new ImplementedInterface(NamespaceConfig.RootEntity, false, true),
          new ImplementedInterface(NamespaceConfig.KimEntity, false, true),
          new ImplementedInterface(NamespaceConfig.MutableAndImmutableMarkerInterface, false, true),
        }.AsReadOnly();
      }
    }

    public override IReadOnlyCollection<ImplementedInterface> ImplementedInterfacesForInterfaceTransitiveClosure
    {
      // The direct list is also returned as the transitive closure; no further inherited
      // interfaces are added.
      get { return ImplementedInterfacesForInterface; }
    }

    public override IReadOnlyCollection<ImplementedInterface> ImplementedInterfacesForClass
    {
      get { return new List<ImplementedInterface>().AsReadOnly(); }
    }

    public override IReadOnlyCollection<ImplementedInterface> ImplementedInterfacesForClassTransitiveClosure
    {
      get { return ImplementedInterfacesForClass; }
    }

    public override IReadOnlyCollection<NameSpaceDependency> NameSpaceDependenciesForInterface
    {
      get 
      {
        // One dependency per base interface, taken from its qualified name's three namespaces;
        // Distinct then merges entries that NameSpaceDependency's equality treats as the same.
        return new List<NameSpaceDependency>
        {
          new NameSpaceDependency(NamespaceConfig.RootEntity.QualifiedName.AgnosticNameSpace.Required(), NamespaceConfig.RootEntity.QualifiedName.MutableNameSpace.Required(), NamespaceConfig.RootEntity.QualifiedName.ImmutableNameSpace.Required()),
          new NameSpaceDependency(NamespaceConfig.KimEntity.QualifiedName.AgnosticNameSpace.Required(), NamespaceConfig.KimEntity.QualifiedName.MutableNameSpace.Required(), NamespaceConfig.KimEntity.QualifiedName.ImmutableNameSpace.Required()),
          new NameSpaceDependency(NamespaceConfig.MutableAndImmutableMarkerInterface.QualifiedName.AgnosticNameSpace.Required(), NamespaceConfig.MutableAndImmutableMarkerInterface.QualifiedName.MutableNameSpace.Required(), NamespaceConfig.MutableAndImmutableMarkerInterface.QualifiedName.ImmutableNameSpace.Required()),
        }.Distinct().ToList().AsReadOnly();
      }
    }

    public override IReadOnlyCollection<NameSpaceDependency> NameSpaceDependenciesForInterfaceTransitiveClosure
    {
      get
      {
        // Unlike the direct list, this closure lists only the root entity and marker interface
        // namespaces, not the Kim entity's.
        return new List<NameSpaceDependency>
        {
          new NameSpaceDependency(NamespaceConfig.RootEntity.QualifiedName.AgnosticNameSpace.Required(), NamespaceConfig.RootEntity.QualifiedName.MutableNameSpace.Required(), NamespaceConfig.RootEntity.QualifiedName.ImmutableNameSpace.Required()),
          new NameSpaceDependency(NamespaceConfig.MutableAndImmutableMarkerInterface.QualifiedName.AgnosticNameSpace.Required(), NamespaceConfig.MutableAndImmutableMarkerInterface.QualifiedName.MutableNameSpace.Required(), NamespaceConfig.MutableAndImmutableMarkerInterface.QualifiedName.ImmutableNameSpace.Required()),
        }.Distinct().ToList().AsReadOnly();
      }
    }

    public override IReadOnlyCollection<NameSpaceDependency> NameSpaceDependenciesForClass
    {
      // Empty because no class is emitted for a union.
      get { return new List<NameSpaceDependency>().AsReadOnly(); }
    }

    public override IReadOnlyCollection<NameSpaceDependency> NameSpaceDependenciesForClassTransitiveClosure
    {
      get { return new List<NameSpaceDependency>().AsReadOnly(); }
    }

    public override bool HasIriAnnotation
    {
      get { return false; }
    }

    public override bool IsOnlyInterface
    {
      // True, so only the interface is generated; this agrees with the empty class-side lists and
      // the null ImplementedClass.
      get { return true; }
    }
  }
}
