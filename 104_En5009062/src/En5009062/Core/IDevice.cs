namespace En5009062.Core
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Immutable;
    using System.Linq;
    using Cyteza.Kim.Kim;
    using Cyteza.Kim.Kim.AttributeAnnotations;
    using Cyteza.Kim.Kim.Predefined;

    /// <summary>
    /// Превдоним C#-пользователя типа http://schema.cyteza.org/2023/en50090-6-2/core#Device
    /// </summary>
    public interface IDevice : IEquipment
    {
    	/// <summary>
    	/// Kim .property assignedTrade (http://schema.cyteza.org/2020/ontology/mac#assignedTrade)
    	/// This Group of attributes contains attributes that is used by the CYTEZA-association itself.
    	/// More specifically, the attributes are all zeroOrMore, and can be intersected with each other.
    	/// The ones that can be intersected - should be copied from the equipment's ordertemplates,
    	/// and the ones that cannot be intersected - should always be left emtpy, and not be copied from ordertemplates.
    	/// </summary>
    	[Order(20)]
    	[Iri("http://schema.cyteza.org/2020/ontology/mac#assignedTrade")]
    	string AssignedTrade { get; }
    	
    	/// <summary>
    	/// Kim .property Comment (http://schema.cyteza.org/2023/en50090-6-2/core#comment)
    	/// </summary>
    	[Order(28)]
    	[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#comment")]
    	IReadOnlyCollection<string> Comment { get; }
    	
    	/// <summary>
    	/// Kim .property Firmware (http://schema.cyteza.org/2023/en50090-6-2/core#firmware)
    	/// </summary>
    	[Order(36)]
    	[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#firmware")]
    	string Firmware { get; }
    	
    	/// <summary>
    	/// Kim .property Hardware (http://schema.cyteza.org/2023/en50090-6-2/core#hardware)
    	/// </summary>
    	[Order(44)]
    	[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#hardware")]
    	string Hardware { get; }
    	
    	/// <summary>
    	/// Kim .property individualAddress (http://schema.cyteza.org/2020/ontology/cyteza#individualAddress)
    	/// This Group of attributes contains attributes that is used by the CYTEZA-association itself.
    	/// More specifically, the attributes are all zeroOrMore, and can be intersected with each other.
    	/// The ones that can be intersected - should be copied from the equipment's ordertemplates,
    	/// and the ones that cannot be intersected - should always be left emtpy, and not be copied from ordertemplates.
    	/// </summary>
    	[Order(52)]
    	[Iri("http://schema.cyteza.org/2020/ontology/cyteza#individualAddress")]
    	string IndividualAddress { get; }
    	
    	/// <summary>
    	/// Kim .property installationHints (http://schema.cyteza.org/2020/ontology/cyteza#installationHints)
    	/// </summary>
    	[Order(60)]
    	[Iri("http://schema.cyteza.org/2020/ontology/cyteza#installationHints")]
    	string InstallationHints { get; }
    	
    	/// <summary>
    	/// Kim .property LastDownloaded (http://schema.cyteza.org/2023/en50090-6-2/core#lastDownloaded)
    	/// </summary>
    	[Order(68)]
    	[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#lastDownloaded")]
    	DateTime? LastDownloaded { get; }
    	
    	/// <summary>
    	/// Kim .property lastModified (http://schema.cyteza.org/2023/en50090-6-2/core#lastModified)
    	/// </summary>
    	[Order(76)]
    	[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#lastModified")]
    	DateTime? LastModified { get; }
    	
    	/// <summary>
    	/// Kim .property SerialNumber (http://schema.cyteza.org/2023/en50090-6-2/core#serialNumber)
    	/// </summary>
    	[Order(84)]
    	[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#serialNumber")]
    	string SerialNumber { get; }
    	
    	/// <summary>
    	/// Kim .property State (http://schema.cyteza.org/2023/en50090-6-2/core#state)
    	/// </summary>
    	[Order(92)]
    	[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#state")]
    	string State { get; }
    	
    	/// <summary>
    	/// Kim .property HasChannel (http://schema.cyteza.org/2020/ontology/cyteza#hasChannel)
    	/// </summary>
    	[Order(100)]
    	[Iri("http://schema.cyteza.org/2020/ontology/cyteza#hasChannel")]
    	IReadOnlyCollection<Ontology.Cyteza.IChannel> HasChannel { get; }
    	
    	/// <summary>
    	/// Kim .property HasProxy (http://schema.cyteza.org/2023/en50090-6-2/core#hasProxy)
    	/// </summary>
    	[Order(108)]
    	[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#hasProxy")]
    	IReadOnlyCollection<IGateway> HasProxy { get; }
    	
    	/// <summary>
    	/// Kim .property Hosts (http://schema.cyteza.org/2023/en50090-6-2/core#hosts)
    	/// </summary>
    	[Order(116)]
    	[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#hosts")]
    	IReadOnlyCollection<IApplicationProgram> Hosts { get; }
    	
    	/// <summary>
    	/// Kim .property SupportsFunctionalBlock (http://schema.cyteza.org/2023/en50090-6-2/core#supportsFunctionalBlock)
    	/// </summary>
    	[Order(124)]
    	[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#supportsFunctionalBlock")]
    	IReadOnlyCollection<IFunctionalBlock> SupportsFunctionalBlock { get; }
    }
}
