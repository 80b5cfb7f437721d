/*
 * Maps each referenced file to its location inside the container, using the per-type folder names
 * from the path resolver, and filters entry names by those folders.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Cyteza.Ets.OnlineCatalog.Download.Export;

namespace Cyteza.Ets.OnlineCatalog.ContainerGenerator.Container
{
    public class ContainerPathResolver : IContainerPathResolver
    {
        private readonly IPathResolver _pathResolver;

        public ContainerPathResolver(IPathResolver pathResolver)
        {
            _pathResolver = pathResolver;
        }

        public string ResolveContainerPath(string path, FileType fileType)
        {
            // Keeps only the last path segment, so any folders or URL parts are dropped. For
            // example, pictures/a/b.jpg as a Picture becomes the picture folder name followed by
            // \b.jpg, which makes files of one type with equal names share a path.
            return string.Format("{0}\\{1}", GetDirectoryNameByFileType(fileType), Path.GetFileName(path));
        }

        private string GetDirectoryNameByFileType(FileType fileType)
        {
            switch (fileType)
            {
                case FileType.Product:
                    return _pathResolver.ProductDirectory;
                case FileType.ExtraInfo:
                    return _pathResolver.ExtraInfoDirectory;
                case FileType.TechnicalInfo:
                    return _pathResolver.TechnicalInfoDirectory;
                case FileType.Picture:
                    return _pathResolver.PictureDirectory;
                default:
                    throw new ArgumentOutOfRangeException("fileType", fileType, null);
            }
        }

        public string BulkUploadJsonPath
        {
            get { return ".json"; }
        }

        public IEnumerable<string> AllOf(IEnumerable<string> source, FileType type)
        {
            // Matches case-insensitively, testing the folder name followed by a forward slash as a
            // prefix of each name.
            var directoryName = string.Format("{0}/", GetDirectoryNameByFileType(type).ToLowerInvariant());
            return source.Where(name => name.ToLowerInvariant().StartsWith(directoryName));
        }

        public string GetFileNameFromLocation(string location)
        {
            return Path.GetFileName(location);
        }
    }
}
