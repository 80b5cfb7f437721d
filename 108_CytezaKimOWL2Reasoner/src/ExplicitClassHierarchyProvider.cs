namespace Cyteza.Kim.OWL2Reasoner
{
	using System;
    using System.Collections.Generic;
    using System.Linq;


    /// <summary>
    /// Provides access to the parents and children of classes in the asserted class hierarchy of an ontology and its imports closure.
    /// </summary>
    internal class ExplicitClassHierarchyProvider : IExplicitHierarchyProvider<IOWLClass>
    {
        /// <summary>
        /// Constructs a new object that provides access to the parents and children of classes in
        /// the asserted class hierarchy of an ontology and its imports closure.
        /// </summary>
        /// <param name="ontology">The ontology from which the hierarchy is to be taken.</param>
        /// <exception cref="System.ArgumentNullException">If <paramref name="ontology"/> is null.</exception>
        public ExplicitClassHierarchyProvider(IOWLOntology ontology)
        {
            this.ontology = ontology ?? throw new ArgumentNullException("ontology");
        }

        /// <summary>
        /// Gets the parents of a particular class in the class hierarchy.
        /// <p>
        /// Parents are asserted superclasses of a class. For example:
        /// </p>
        /// <p>
        /// <code>
        /// SubClassOf(:A :B)
        /// SubClassOf(:B :C)
        /// </code>
        /// </p>
        /// <p>The parents of class ':A' are considered to be ':B'.</p>
        /// </summary>
        /// <param name="child">the child whose parents are to be retrieved.</param>
        /// <returns>The parents of the specified class.</returns>
        public IEnumerable<IOWLClass> GetParents(IOWLClass child)
        {
            // Here we are computing the parents of a class C
            // 1)  Find all of the direct superclass axioms for C
            // 2)  Compute the asserted class expressions, e, from 1) that are in the intersection in the axiom.
            // 3)  Add all of the named class expressions from 2) to the result and for any anonymous class expressions,
            // flatten them and project the named classes out and add these to the result.
            var parentsFromSubClassAxioms = ontology.SubClassAxiomsForSubClass(child).SelectMany(axiom => ClassesInIntersection(axiom.SuperClass));

            var parentsFromEquivalentClassAxioms = ontology.EquivalentClassesAxioms(child).SelectMany(
                equivalentClassesAxiom => equivalentClassesAxiom.ClassExpressions).OfType<IOWLClass>().Where(cls => !cls.Equals(child));

            return parentsFromSubClassAxioms.Concat(parentsFromEquivalentClassAxioms).Distinct();
        }

        /// <summary>
        /// Gets the children of a particular class in the class hierarchy.
        /// Children are direct subclasses of a class. For example:
        /// <p>
        /// <code>
        /// SubClassOf(:A :B)
        /// </code>
        /// </p>
        /// <p>The children of class ':B' are considered to be ':A'.</p>
        /// </summary>
        /// <param name="parent">The parent whose children are to be retrieved.</param>
        /// <returns>The children of the specified class.</returns>
        public IEnumerable<IOWLClass> GetChildren(IOWLClass parent)
        {
            if (subClassesBySuperClass == null)
            {
                // Build map of superclass to subclass
                subClassesBySuperClass = new Dictionary<IOWLClass, List<IOWLClass>>();
                foreach (var subClassOfAx in ontology.SubClassOfAxioms)
                {
                    var subClass = subClassOfAx.SubClass as IOWLClass;
                    if (subClass == null)
                    {
                        continue;
                    }

                    foreach (var superClass in ClassesInIntersection(subClassOfAx.SuperClass))
                    {
                        if (!subClassesBySuperClass.TryGetValue(superClass, out var subClasses))
                        {
                            subClasses = new List<IOWLClass>();
                            subClassesBySuperClass.Add(superClass, subClasses);
                        }
                        subClasses.Add(subClass);
                    }
                }

                // Do the same for EquivalentClasses axioms
                foreach (var equivAx in ontology.AllEquivalentClassesAxioms)
                {
                    foreach (var superClass in equivAx.ClassExpressions.OfType<IOWLClass>())
                    {
                        foreach (var subClass in equivAx.ClassExpressions.OfType<IOWLClass>())
                        {
                            if (subClass == superClass)
                            {
                                continue;
                            }
                            if (!subClassesBySuperClass.TryGetValue(superClass, out var subClasses))
                            {
                                subClasses = new List<IOWLClass>();
                                subClassesBySuperClass.Add(superClass, subClasses);
                            }
                            subClasses.Add(subClass);
                        }
                    }
                }
            }

            if (subClassesBySuperClass.TryGetValue(parent, out var children))
            {
                return children;
            }

            return Enumerable.Empty<IOWLClass>();
        }

        private IEnumerable<IOWLClass> ClassesInIntersection(IOWLClassExpression owlClassExpression)
        {
            if (owlClassExpression is IOWLClass owlClass)
            {
                yield return owlClass;
            }

            if (owlClassExpression is IOWLObjectIntersectionOf intersectionOf)
            {
                foreach (var cls in intersectionOf.Operands.SelectMany<IOWLClassExpression, IOWLClass>(ClassesInIntersection))
                {
                    yield return cls;
                }
            }
        }

        /// <summary>
        /// The ontology from which the hierarchy is taken.
        /// </summary>
        private readonly IOWLOntology ontology;

        /// <summary>
        /// A map that maps a class to it's direct subclasses
        /// </summary>
        private Dictionary<IOWLClass, List<IOWLClass>> subClassesBySuperClass;
    }
}
