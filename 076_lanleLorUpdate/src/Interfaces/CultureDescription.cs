using System;
using lanleLor.Base.Interfaces;

namespace lanleLor.Update.Interfaces
{
    /// <summary>
    /// Saves information about a culture file.
    /// Implements IFileDescription.
    /// </summary>
    public class CultureDescription : IFileDescription
    {
        public String File { get; set; }
        public String CultureName { get; set; }
    }
}
