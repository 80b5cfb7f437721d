/*
 * Serializable listing returned by Media.GetImages: folder paths and image references together.
 */
using System;
using System.Collections.Generic;
using BOSCommon.References;

namespace DorroFen
{
    [Serializable]
    public class ImageData
    {
        public List<ImageReference> Images;
        public List<string> Folders;
    }
}
