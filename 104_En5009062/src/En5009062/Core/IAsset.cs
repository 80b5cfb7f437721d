namespace En5009062.Core
{
    using System.Collections.Generic;
    using System.Collections.Immutable;
    using Cyteza.Kim.Kim;
    using Cyteza.Kim.Kim.AttributeAnnotations;
    using Cyteza.Kim.Kim.Predefined;

    /// <summary>
    /// Превдоним C#-пользователя типа http://schema.cyteza.org/2023/en50090-6-2/core#Asset
    /// </summary>
    public interface IAsset : IThing
    {
    	/// <summary>
    	/// Kim .property ContainsAsset (http://schema.cyteza.org/2023/en50090-6-2/core#containsAsset)
    	/// </summary>
    	[Order(20)]
    	[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#containsAsset")]
    	IReadOnlyCollection<IAsset> ContainsAsset { get; }
    }
}
