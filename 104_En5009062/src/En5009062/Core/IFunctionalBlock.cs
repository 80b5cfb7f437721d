namespace En5009062.Core
{
    using System.Collections.Immutable;
    using Cyteza.Kim.Kim;
    using Cyteza.Kim.Kim.AttributeAnnotations;
    using Cyteza.Kim.Kim.Predefined;

    /// <summary>
    /// Превдоним C#-пользователя типа http://schema.cyteza.org/2023/en50090-6-2/core#FunctionalBlock
    /// </summary>
    public interface IFunctionalBlock : IFunctionality, Cyteza.Kim.Kim.Predefined.IKimEntityWithTemplates
    {
    	/// <summary>
    	/// Kim .property interfaceObjectType (http://schema.cyteza.org/2020/ontology/cyteza#interfaceObjectType)
    	/// </summary>
    	[Order(19)]
    	[Iri("http://schema.cyteza.org/2020/ontology/cyteza#interfaceObjectType")]
    	long InterfaceObjectType { get; }
    }
}
