namespace En5009062.Core
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Immutable;
    using Cyteza.Kim.Kim;
    using Cyteza.Kim.Kim.AttributeAnnotations;
    using Cyteza.Kim.Kim.Predefined;

    /// <summary>
    /// Превдоним C#-пользователя типа http://schema.cyteza.org/2023/en50090-6-2/core#ApplicationProgram
    /// </summary>
    public interface IApplicationProgram : ISoftware
    {
    	/// <summary>
    	/// Kim .property certificationStatus (http://schema.cyteza.org/2020/ontology/cyteza#certificationStatus)
    	/// </summary>
    	[Order(20)]
    	[Iri("http://schema.cyteza.org/2020/ontology/cyteza#certificationStatus")]
    	string CertificationStatus { get; }
    	
    	/// <summary>
    	/// Kim .property Manufacturer (http://schema.cyteza.org/2023/en50090-6-2/core#manufacturer)
    	/// </summary>
    	[Order(28)]
    	[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#manufacturer")]
    	string Manufacturer { get; }
    	
    	/// <summary>
    	/// Kim .property Model (http://schema.cyteza.org/2023/en50090-6-2/core#model)
    	/// </summary>
    	[Order(36)]
    	[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#model")]
    	long Model { get; }
    	
    	/// <summary>
    	/// Kim .property Version (http://schema.cyteza.org/2023/en50090-6-2/core#version)
    	/// </summary>
    	[Order(44)]
    	[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#version")]
    	long Version { get; }
    	
    	/// <summary>
    	/// Kim .property Implements (http://schema.cyteza.org/2023/en50090-6-2/core#implements)
    	/// </summary>
    	[Order(52)]
    	[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#implements")]
    	IReadOnlyCollection<IFunctionality> Implements { get; }
    }
}
