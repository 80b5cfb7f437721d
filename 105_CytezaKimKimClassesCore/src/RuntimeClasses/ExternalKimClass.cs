/*
 * Models a class given by an IRI and a name, with collections of properties, superclasses and
 * instances that only code in this assembly can set.
 */
using Cyteza.Kim.Common.Rfc3987;
using Cyteza.Kim.KimClassesCore.Abstract;
using System;
using System.Collections.Generic;

namespace Cyteza.Kim.KimClassesCore.RuntimeClasses
{
    public class ExternalKimClass : KimThing
    {
        /// <summary>
        /// The constructor leaves all three collections null until they are assigned.
        /// </summary>
        public ExternalKimClass(Iri classIri, String name) : base(classIri, name)
        {
        }
        public ICollection<RuntimeKimProperty> Properties { get; internal set; }
        public ICollection<RuntimeKimClass> SuperClasses { get; internal set; }
        public ICollection<Object> Instances { get; internal set; }
    }
}
