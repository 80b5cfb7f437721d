using Cyteza.Kim.KimGenerator.CodeGeneration.Models;

namespace Cyteza.Kim.KimGenerator.Config
{
    /// <summary>
    /// Configuring the namespace generation of our classes
    /// </summary>
    public static class NamespaceConfig
    {
        /// <summary>
        /// The Core Entity we are based on
        /// </summary>
        public static readonly InterfaceName RootEntity = InterfaceName.WithNameSpace(new UnqualifiedName("IThing", "IMutableThing", "IImmutableThing"),
            new NameSpace("global::Cyteza.Kim.Kim.Predefined.Owl"), new NameSpace("global::Cyteza.Kim.Kim.Predefined.Owl"), new NameSpace("global::Cyteza.Kim.Kim.Predefined.Owl"));

        /// <summary>
        /// Make sure everything can be considered bakeable
        /// </summary>
        public static readonly InterfaceName BakeableEntity = InterfaceName.WithNameSpace(new UnqualifiedName("IKimBakeable", "IKimBakeable", "IKimBakeable"),
            new NameSpace("global::Cyteza.Kim.Kim.Predefined"), new NameSpace("global::Cyteza.Kim.Kim.Predefined"), new NameSpace("global::Cyteza.Kim.Kim.Predefined"));

        /// <summary>
        /// We use an extra interface to make it clear when something is code generation specific
        /// </summary>
        public static readonly InterfaceName KimEntity = InterfaceName.WithNameSpace(new UnqualifiedName("IKimEntity", "IMutableKimEntity", "IImmutableKimEntity"),
            new NameSpace("global::Cyteza.Kim.Kim.Predefined"), new NameSpace("global::Cyteza.Kim.Kim.Predefined"), new NameSpace("global::Cyteza.Kim.Kim.Predefined"));


        /// <summary>
        /// This marker interface lets us know this is a code generated KIM element
        /// </summary>
        public static readonly InterfaceName MutableAndImmutableMarkerInterface = InterfaceName.WithNameSpace(
            new UnqualifiedName("ICodeGeneratedEntity", "ICodeGeneratedMutableEntity", "ICodeGeneratedImmutableEntity"),
            new NameSpace("global::Cyteza.Kim.Kim.Predefined"),
            new NameSpace("global::Cyteza.Kim.Kim.Predefined"),
            new NameSpace("global::Cyteza.Kim.Kim.Predefined"));

        /// <summary>
        /// This marker interface will have specifications tho what defines a KIM instance.
        /// </summary>
        public static readonly InterfaceName WithTemplateEntity = InterfaceName.WithNameSpace(new UnqualifiedName("IKimEntityWithTemplates", "IKimEntityWithTemplates", "IKimEntityWithTemplates"),
            new NameSpace("global::Cyteza.Kim.Kim.Predefined"), new NameSpace("global::Cyteza.Kim.Kim.Predefined"), new NameSpace("global::Cyteza.Kim.Kim.Predefined"));

        /// <summary>
        /// This is a special element that identifies it's children as unique instances
        /// </summary>
        public static readonly ClassName UniqueKimInstance = ClassName.WithNameSpace(new UnqualifiedName("UniqueKimInstance", "UniqueKimInstance", "UniqueKimInstance"),
            new NameSpace("global::Cyteza.Kim.Kim.Predefined"), new NameSpace("global::Cyteza.Kim.Kim.Predefined"), new NameSpace("global::Cyteza.Kim.Kim.Predefined"));

        /// <summary>
        /// This is the namespace of the annotations we need for "Interface types" because Python can't detect the difference between them.
        /// </summary>
        public static readonly NameSpace AnnotationsNamespace = new NameSpace("global::Cyteza.Kim.Kim.AttributeAnnotations");

        /// <summary>
        /// The namespace of the nullable types
        /// </summary>
        public static readonly NameSpace NullableHelperNamespace= new NameSpace("global::Cyteza.Kim.Common");

        /// <summary>
        /// The root as defined in the KIM
        /// </summary>
        public static readonly ClassName RootEntityAsDefinedByKimClassName = ClassName.WithNameSpace(new UnqualifiedName("Thing", "MutableThing", "ImmutableThing"),
            new NameSpace("En5009062.Core"), new NameSpace("En5009062.Core"), new NameSpace("En5009062.Core"));

        /// <summary>
        /// The root as defined in the KIM
        /// </summary>
        public static readonly InterfaceName RootEntityAsDefinedByKimInterfaceName = InterfaceName.WithNameSpace(
            new UnqualifiedName("IThing", "IMutableThing", "IImmutableThing"),
            new NameSpace("En5009062.Core"), 
            new NameSpace("En5009062.Core"), 
            new NameSpace("En5009062.Core"));

        /// <summary>
        /// The namespace that will contain all our unions (hardcoded to make the generated file stable per deployment)
        /// </summary>
        public static readonly NameSpace UnionsNamespace = new NameSpace("Unions");
    }
}
