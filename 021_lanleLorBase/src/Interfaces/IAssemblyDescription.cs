using System;
using System.Collections.Generic;
using lanleLor.Base.ToBeReviewed;
using lanleLor.Base.Updates;
using lanleLor.Utils;

namespace lanleLor.Base.Interfaces
{
    /// <summary>
    /// Describes one assembly of the tool in an update description.
    /// </summary>
    public interface IAssemblyDescription : IFileDescription, IDescription
    {
        Version Version { get; set; }
        string UserFriendlyName { get; set; }
        Metadata Metadata { get; set; }
        IEnumerable<IAssemblyDescription> Cultures { get; set; }
        AssemblyState AssemblyState { get; set; }
        bool Selected { get; set; }
    }
}
