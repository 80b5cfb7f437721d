/*
 * Gives the MIME type that a downloaded file of each type must report; FileReader compares it with
 * the response header.
 */
using System;

namespace Cyteza.Ets.OnlineCatalog.ContainerGenerator.Container
{
    public static class FileTypeExtensions
    {
        public static string ToContentType(this FileType @this)
        {
            switch (@this)
            {
                case FileType.Product:
                    // Null means no check, so product files are accepted with any content type.
                    return null;
                case FileType.ExtraInfo:
                    return "application/zip";
                case FileType.TechnicalInfo:
                    return "application/pdf";
                case FileType.Picture:
                    return "image/jpeg";
                default:
                    throw new ArgumentOutOfRangeException("this", @this, null);
            }
        }
    }
}
