/*
 * Exposes a working folder's path and implements IDisposable, so callers can release it with a
 * using block.
 */
using System.IO;

namespace Selsatia.HomeServer.Ets4Xml2Hsxml2.Interfaces {
    public interface IWorkingfolder : System.IDisposable {
        string Path { get; set; }
    }
}
