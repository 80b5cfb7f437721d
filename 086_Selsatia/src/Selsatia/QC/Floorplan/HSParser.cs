/*
 * HS_Link carries only the link type, and HS_CObject adds a tag ID, an address and a
 * backslash-separated FullPath built from a path and a caption.
 */
using System;
using System.Windows.Markup;

namespace Selsatia.QC.Floorplan
{
    public class HS_Link
    {
        public HSLinkType LinkType { get; set; }
    }

    public class HS_CObject : HS_Link
    {
        public int TagID { get; set; }
        public string Address { get; set; }
        public string Name { get; set; }

        public string ShortPath { get; set; }
        public string FullPath { get; set; }

        /// <summary>
        /// Null inputs become empty strings, and the caption is joined to the path with one
        /// backslash unless the path is empty or already ends with one. For example, ("A","x") and
        /// ("A\","x") both give "A\x", and ("","x") gives "x".
        /// </summary>
        public void SetFullPath(string _newPath, string _newCaption)
        {
            if (_newPath == null) ShortPath = string.Empty;
            else ShortPath = _newPath;

            if (_newCaption == null) Name = string.Empty;
            else Name = _newCaption;

            if (ShortPath.Length == 0) FullPath = Name;
            else if (ShortPath.EndsWith(@"\")) FullPath = ShortPath + Name;
            else
                FullPath = ShortPath + @"\" + Name;
        }
    }
}
