/*
 * Maps source paths of each file type to container paths, gives the description's own path, and
 * filters sources by type.
 */
using System.Collections.Generic;

namespace Cyteza.Ets.OnlineCatalog.ContainerGenerator.Container
{
    public interface IContainerPathResolver
    {
        string ResolveContainerPath(string path, FileType fileType);

        string BulkUploadJsonPath { get; }

        IEnumerable<string> AllOf(IEnumerable<string> source, FileType type);

        string GetFileNameFromLocation(string location);
    }
}
