/*
 * Loads one master XML document from the shared application-data folder and answers manufacturer
 * lookups by numeric id. The constructor derives the folder name from the last two characters of
 * the schema namespace and opens the file for reading. Both lookups find the element whose id is
 * M- followed by four hex digits.
 */
using Cyteza.Ets.Xml.ObjectModel;
using System;
using System.IO;

internal class ManufacturerCatalog
{
    #region ClassFields
    private Document document;
    #endregion
    #region Constructors
    public ManufacturerCatalog()
    {
        string[] parts;
        FileStream stream;
        string xmlNamespace = DocumentSet.GetXmlNamespace((CytezaXmlSchemaVersion)1);
        // Subtracting 48 turns a digit character into its value: a namespace ending in "13" gives
        // major 1, minor 3 and the folder project-13.
        int major = ((int)xmlNamespace[xmlNamespace.Length - 2] - 48);
        int minor = ((int)xmlNamespace[xmlNamespace.Length - 1] - 48);
        parts = new string[5];
        parts[0] = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
        parts[1] = "Cyteza";
        parts[2] = "XML";
        parts[3] = string.Format("project-{0}{1}", (object)major, (object)minor);
        parts[4] = "cyteza_master.xml";
        string path = Path.Combine(parts);
        DocumentSet documentSet = new DocumentSet();

        // FileMode.Open throws if the file is missing. The finally closes the stream even when
        // loading fails.
        stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
        try
        {
            this.document = documentSet.LoadDocument(stream);
        }
        finally
        {
            stream.Close();
        }
    }
    #endregion
    #region ClassMethods
    public string GetManufacturerName(ushort manufacturerId)
    {
        Element element;
        // Formats as uppercase hex padded to four digits; for example, 197 becomes M-00C5.
        string id = string.Format("M-{0:X4}", (object)manufacturerId);
        element = this.document.GetElementById(id);
        
        if (element == null)
        {
            return null;
        }
        
        return ((CytezaManufacturer)(object)element).Name;
    }
    
    public ushort GetCompatibilityGroup(ushort manufacturerId)
    {
        Element element;
        string id = string.Format("M-{0:X4}", (object)manufacturerId);
        element = this.document.GetElementById(id);
        
        if (element == null)
        {
            // A missing manufacturer returns 0, the same value a group of 0 would give.
            return 0;
        }
        
        return ((CytezaManufacturer)(object)element).CompatibilityGroup;
    }
    #endregion
}
