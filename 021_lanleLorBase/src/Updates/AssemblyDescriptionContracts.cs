using System;
using System.Collections.Generic;
using lanleLor.Base.Interfaces;
using lanleLor.Base.ToBeReviewed;
using lanleLor.Utils;

namespace lanleLor.Base.Updates
{
    /// <summary>
    /// Describes one assembly of the tool in an update description.
    /// </summary>
    public interface IAssemblyDescription : IFileDescription, IDescription
    {
        Version Version { get; set; }
        string UserFriendlyName { get; set; }
        IEnumerable<IAssemblyDescription> Cultures { get; set; }
        AssemblyState AssemblyState { get; set; }
        bool Selected { get; set; }
    }

    public class CoreAssembliesUpdateInfo
    {
        public string Name { get; set; }
        public bool Selected { get; set; }
    }
}
