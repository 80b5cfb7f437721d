namespace En5009062.Core
{
    using System.Collections.Generic;
    using System.Collections.Immutable;
    using Cyteza.Kim.Kim;
    using Cyteza.Kim.Kim.AttributeAnnotations;
    using Cyteza.Kim.Kim.Predefined;

    /// <summary>
    /// Превдоним C#-пользователя типа http://schema.cyteza.org/2023/en50090-6-2/core#Gateway
    /// </summary>
    public interface IGateway : IDevice
    {
    	/// <summary>
    	/// Kim .property Authority (http://www.w3.org/2011/http#authority)
    	/// </summary>
    	[Order(20)]
    	[Iri("http://www.w3.org/2011/http#authority")]
    	IReadOnlyCollection<Cyteza.Kim.Kim.Predefined.Owl.IThing> Authority { get; }
    	
    	/// <summary>
    	/// Kim .property IsProxyFor (http://schema.cyteza.org/2023/en50090-6-2/core#isProxyFor)
    	/// </summary>
    	[Order(28)]
    	[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#isProxyFor")]
    	IReadOnlyCollection<IDevice> IsProxyFor { get; }
    }
}
