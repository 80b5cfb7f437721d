/*
 * Models one template that code generation turns into a class and its interface, exposing names,
 * folder, implemented interfaces, namespace dependencies and property, attribute and relation
 * lists. Subclasses supply the abstract members and may replace the interface and
 * transitive-closure lists through their protected setters, using the protected Calculate helpers.
 * Those helpers walk SuperClassTemplates, so superclasses must be added through
 * AddSuperClassTemplates before they run. The interface helpers read each superclass's own closure
 * property, so a superclass's closure must be computed before its subclasses' closures.
 */
using Cyteza.Kim.Common.Rfc3987;
using Cyteza.Kim.KimGenerator.CodeGeneration.Models.Properties;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyteza.Kim.KimGenerator.CodeGeneration.Models
{
    public abstract class ClassTemplate
    {
        public abstract Iri? Iri { get; }
        public abstract ClassName ClassName { get; }

        public abstract InterfaceName InterfaceName { get; }

        public abstract string FolderPath { get; }

        public abstract ImplementedClass ImplementedClass { get; }

        public abstract IReadOnlyCollection<ImplementedInterface> ImplementedInterfacesForInterface { get; }
        public abstract IReadOnlyCollection<ImplementedInterface> ImplementedInterfacesForInterfaceTransitiveClosure { get; }
        public abstract IReadOnlyCollection<ImplementedInterface> ImplementedInterfacesForClass { get; }
        public abstract IReadOnlyCollection<ImplementedInterface> ImplementedInterfacesForClassTransitiveClosure { get; }
        public abstract IReadOnlyCollection<NameSpaceDependency> NameSpaceDependenciesForInterface { get; }
        public abstract IReadOnlyCollection<NameSpaceDependency> NameSpaceDependenciesForInterfaceTransitiveClosure { get; }
        public abstract IReadOnlyCollection<NameSpaceDependency> NameSpaceDependenciesForClass { get; }
        public abstract IReadOnlyCollection<NameSpaceDependency> NameSpaceDependenciesForClassTransitiveClosure { get; }
        public abstract bool HasIriAnnotation { get; }

        /// <summary>
        /// Compares only the agnostic part of the unqualified names, so an inherited interface with
        /// the same agnostic name in another namespace also makes this true; it is re-evaluated on
        /// every access.
        /// </summary>
        public bool AnotherInterfaceWithTheSameUnqualifiedAgnosticNameIsImplemented => ImplementedInterfacesForInterfaceTransitiveClosure.Any(
            implementedInterface => implementedInterface.Interface.UnqualifiedName.AgnosticName == InterfaceName.UnqualifiedName.AgnosticName);


        public virtual void CalculateProperties()
        {
        }

        /// <summary>
        /// Breadth-first walk starting at this template and following SuperClassTemplates.
        /// Properties gathered earlier that share a PropertyIri with the current template's
        /// properties are dropped, so the template dequeued later wins. Example: if this class and
        /// its superclass both declare IRI p, the result keeps only the superclass's p.
        /// </summary>
        protected IEnumerable<IPropertyTemplate> CalculatePropertiesTransitiveClosure()
        {
            var queue = new Queue<ClassTemplate>();
            queue.Enqueue(this);
            var result = new List<IPropertyTemplate>();

            while (queue.Count > 0)
            {
                var current = queue.Dequeue();
                // Removal must happen before AddRange, or the current template's own properties
                // would be removed along with the earlier duplicates.
                result.RemoveAll(ap => current.PropertiesForClass.Select(p => p.PropertyIri).Contains(ap.PropertyIri));
                result.AddRange(current.PropertiesForClass);

                foreach (var superClass in current.SuperClassTemplates)
                {
                    queue.Enqueue(superClass);
                }
            }

            return result;
        }

        /// <summary>
        /// Keeps declared properties whose IRI is not also carried by a closure entry that is a
        /// different object. This needs PropertiesForClassTransitiveClosure to be filled first;
        /// while it is still the default empty list, every declared property is returned.
        /// </summary>
        protected IEnumerable<IPropertyTemplate> CalculateInterfaceProperties()
        {
            var properties = PropertiesForClass.ToList();
            var superProperties = PropertiesForClassTransitiveClosure.Except(properties);

            // The query is lazy: it runs when enumerated and re-evaluates superProperties for each
            // candidate, so later changes to either list affect the result.
            return properties.Where(c => !superProperties.Select(s => s.PropertyIri).Contains(c.PropertyIri));
        }

        /// <summary>
        /// Merges this class's own interfaces, each superclass's already-computed class closure and
        /// the predefined extras, then removes duplicates with the default equality of
        /// ImplementedInterface.
        /// </summary>
        protected List<ImplementedInterface> CalculateImplementedInterfacesForClassTransitiveClosure()
        {
            var implementedInterfaces = new List<ImplementedInterface>();
            var implementedInterfacesOfThisClass = ImplementedInterfacesForClass;
            implementedInterfaces.AddRange(implementedInterfacesOfThisClass);

            foreach (var superClass in SuperClassTemplates)
            {
                implementedInterfaces.AddRange(superClass.ImplementedInterfacesForClassTransitiveClosure);
            }

            implementedInterfaces.AddRange(GetImplementedInterfacesOfPredefinedInterfaces(implementedInterfacesOfThisClass));

            return implementedInterfaces.Distinct().ToList();
        }

        /// <summary>
        /// Same merge as the class variant, but starting from ImplementedInterfacesForInterface and
        /// reading each superclass's interface closure.
        /// </summary>
        protected List<ImplementedInterface> CalculateImplementedInterfacesForInterfaceTransitiveClosure()
        {
            var implementedInterfaces = new List<ImplementedInterface>();
            var implementedInterfacesOfThisClass = ImplementedInterfacesForInterface;
            implementedInterfaces.AddRange(implementedInterfacesOfThisClass);

            foreach (var superClass in SuperClassTemplates)
            {
                implementedInterfaces.AddRange(superClass.ImplementedInterfacesForInterfaceTransitiveClosure);
            }

            implementedInterfaces.AddRange(GetImplementedInterfacesOfPredefinedInterfaces(implementedInterfacesOfThisClass));

            return implementedInterfaces.Distinct().ToList();
        }

        /// <summary>
        /// Looks only at this template's direct interfaces, not inherited ones, and returns an
        /// empty list when neither configured marker interface is among them.
        /// </summary>
        private static List<ImplementedInterface> GetImplementedInterfacesOfPredefinedInterfaces(IReadOnlyCollection<ImplementedInterface> implementedInterfacesOfThisClass)
        {
            var implementedInterfaces = new List<ImplementedInterface>();
            // Special case for "KIM"
            if (implementedInterfacesOfThisClass.Any(x => x.Interface == Config.NamespaceConfig.KimEntity))
            {
                implementedInterfaces.Add(new ImplementedInterface(Config.NamespaceConfig.RootEntity, false, true));
            }

            // Special case for RootEntity
            if (implementedInterfacesOfThisClass.Any(x => x.Interface == Config.NamespaceConfig.RootEntityAsDefinedByKimInterfaceName))
            {
                implementedInterfaces.Add(new ImplementedInterface(Config.NamespaceConfig.KimEntity, false, true));
                implementedInterfaces.Add(new ImplementedInterface(Config.NamespaceConfig.RootEntity, false, true));
                implementedInterfaces.Add(new ImplementedInterface(Config.NamespaceConfig.MutableAndImmutableMarkerInterface, false, true));
            }

            return implementedInterfaces;
        }

        /// <summary>
        /// These hold what this template itself declares; a subclass may override the properties to
        /// return other collections.
        /// </summary>
        public virtual ICollection<IPropertyTemplate> PropertiesForClass { get; } = new List<IPropertyTemplate>();
        public virtual ICollection<IAttributeTemplate> AttributesForClass { get; } = new List<IAttributeTemplate>();
        public virtual ICollection<IRelationTemplate> RelationsForClass { get; } = new List<IRelationTemplate>();

        public virtual bool HasRelations => RelationsForClass.Any();

        /// <summary>
        /// Reads the closure list, so it stays false until a subclass assigns a non-empty
        /// RelationsForClassTransitiveClosure.
        /// </summary>
        public virtual bool HasRecursiveRelations => RelationsForClassTransitiveClosure.Any();

        public virtual bool HasTemplates => false;

        /// <summary>
        /// The interface and closure lists start empty, and a subclass must assign them before
        /// generation reads them.
        /// </summary>
        public virtual ICollection<IPropertyTemplate> PropertiesForInterface { get; protected set; } = new List<IPropertyTemplate>();
        public virtual ICollection<IAttributeTemplate> AttributesForInterface { get; protected set; } = new List<IAttributeTemplate>();
        public virtual ICollection<IRelationTemplate> RelationsForInterface { get; protected set; } = new List<IRelationTemplate>();

        public virtual ICollection<IPropertyTemplate> PropertiesForClassTransitiveClosure { get; protected set; } = new List<IPropertyTemplate>();
        public virtual ICollection<IAttributeTemplate> AttributesForClassTransitiveClosure { get; protected set; } = new List<IAttributeTemplate>();
        public virtual ICollection<IRelationTemplate> RelationsForClassTransitiveClosure { get; protected set; } = new List<IRelationTemplate>();

        /// <summary>
        /// Filled here only by AddSuperClassTemplates; the order of additions sets the
        /// breadth-first order used by CalculatePropertiesTransitiveClosure.
        /// </summary>
        protected virtual ICollection<ClassTemplate> SuperClassTemplates { get; } = new List<ClassTemplate>();


        public virtual bool IsOnlyInterface => false;
        public virtual bool IsTemplateInstance => false;
        public virtual bool IsTemplateContainer => false;

        /// <summary>
        /// Throws ArgumentNullException for a null array; elements are appended as given, with no
        /// check for null entries or for templates that were already added.
        /// </summary>
        public void AddSuperClassTemplates(params ClassTemplate[] templates)
        {
            templates = templates ?? throw new ArgumentNullException(nameof(templates));

            foreach (var template in templates)
            {
                SuperClassTemplates.Add(template);
            }
        }
    }
}
