namespace En5009062.Core
{
    using System.Collections.Generic;
    using System.Collections.Immutable;
    using Cyteza.Kim.Kim;
    using Cyteza.Kim.Kim.AttributeAnnotations;
    using Cyteza.Kim.Kim.Predefined;

    /// <summary>
    /// Превдоним C#-пользователя типа http://schema.cyteza.org/2023/en50090-6-2/core#Functionality
    /// </summary>
    public interface IFunctionality : ISoftware
    {
    	/// <summary>
    	/// Kim .property HasActionpoint (http://schema.cyteza.org/2023/en50090-6-2/core#hasActionpoint)
    	/// </summary>
    	[Order(20)]
    	[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#hasActionpoint")]
    	IReadOnlyCollection<IActionpoint> HasActionpoint { get; }
    	
    	/// <summary>
    	/// Kim .property HasDatapoint (http://schema.cyteza.org/2023/en50090-6-2/core#hasDatapoint)
    	/// </summary>
    	[Order(33)]
    	[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#hasDatapoint")]
    	IReadOnlyCollection<IDatapoint> HasDatapoint { get; }
    	
    	/// <summary>
    	/// Kim .property HasEventpoint (http://schema.cyteza.org/2023/en50090-6-2/core#hasEventpoint)
    	/// </summary>
    	[Order(41)]
    	[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#hasEventpoint")]
    	IReadOnlyCollection<IEventpoint> HasEventpoint { get; }
    	
    	/// <summary>
    	/// Kim .property HasPoint (http://schema.cyteza.org/2023/en50090-6-2/core#hasPoint)
    	/// </summary>
    	[Order(57)]
    	[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#hasPoint")]
    	IReadOnlyCollection<IPoint> HasPoint { get; }
    	
    	/// <summary>
    	/// Kim .property IsApplicableFunctionalityOf (http://schema.cyteza.org/2023/en50090-6-2/core#isApplicableFunctionalityOf)
    	/// </summary>
    	[Order(65)]
    	[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#isApplicableFunctionalityOf")]
    	IReadOnlyCollection<IApplicationFunction> IsApplicableFunctionalityOf { get; }
    	
    	/// <summary>
    	/// Kim .property IsComposedBy (http://schema.cyteza.org/2020/ontology/cyteza#isComposedBy)
    	/// </summary>
    	[Order(77)]
    	[Iri("http://schema.cyteza.org/2020/ontology/cyteza#isComposedBy")]
    	IReadOnlyCollection<IDatapoint> IsComposedBy { get; }
    	
    	/// <summary>
    	/// Kim .property IsComposedByInput (http://schema.cyteza.org/2020/ontology/cyteza#isComposedByInput)
    	/// </summary>
    	[Order(85)]
    	[Iri("http://schema.cyteza.org/2020/ontology/cyteza#isComposedByInput")]
    	IReadOnlyCollection<IDatapoint> IsComposedByInput { get; }
    	
    	/// <summary>
    	/// Kim .property IsComposedByOutput (http://schema.cyteza.org/2020/ontology/cyteza#isComposedByOutput)
    	/// </summary>
    	[Order(93)]
    	[Iri("http://schema.cyteza.org/2020/ontology/cyteza#isComposedByOutput")]
    	IReadOnlyCollection<IDatapoint> IsComposedByOutput { get; }
    }
}
