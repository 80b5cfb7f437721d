namespace En5009062.Core
{
    using System;
    using System.Collections.Immutable;
    using Cyteza.Kim.Kim;
    using Cyteza.Kim.Kim.AttributeAnnotations;
    using Cyteza.Kim.Kim.Predefined;

    /// <summary>
    /// Превдоним C#-пользователя типа http://schema.cyteza.org/2023/en50090-6-2/core#ImmutableActionpoint
    /// </summary>
    public  interface IImmutableActionpoint : IActionpoint, IImmutablePoint
    {
    	
    	/// <summary>
    	/// Get immutable interface instance with copy property values for http://schema.cyteza.org/2023/en50090-6-2/core#ImmutableActionpoint
    	/// </summary>
    	/// <returns>Object of type IImmutableActionpoint</returns>
    	IImmutableActionpoint CopyToIImmutableActionpoint();
    	
    	/// <summary>
    	/// Get mutable interface instance with copy property values for http://schema.cyteza.org/2023/en50090-6-2/core#ActionpointMutable
    	/// </summary>
    	/// <returns>Object of type IMutableActionpoint</returns>
    	IMutableActionpoint CopyToIMutableActionpoint();
    }
}
