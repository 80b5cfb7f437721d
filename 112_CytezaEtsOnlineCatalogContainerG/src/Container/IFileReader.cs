/*
 * Opens a file source of a given type and passes the stream to a callback.
 */
using System;
using System.IO;

namespace Cyteza.Ets.OnlineCatalog.ContainerGenerator.Container
{
    public interface IFileReader
    {
        void OpenReadStream(string fileSource, FileType fileType, Action<Stream> onStream);
    }
}
