using System.IO;

namespace Pellabex.Communication.Parser
{
    /// <summary>
    /// The content of a parsed binary block, as an XML document.
    /// </summary>
    public interface IParsedModel
    {
        MemoryStream ParsedModelStream { get; }
    }
}
