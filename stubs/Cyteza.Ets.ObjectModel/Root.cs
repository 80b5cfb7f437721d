/*
 * STAND-IN (object model): the root of the object model: the open projects, the manufacturers'
 * product data and the master data. ProjectFile.cs opens a project into it.
 */
using System.Globalization;
using System.Xml;
using Cyteza.Ets.ObjectModel.MasterData;
using Cyteza.Ets.ObjectModel.Product;
using Cyteza.Ets.ObjectModel.Project;

namespace Cyteza.Ets.ObjectModel
{
    public class Root : DomObject
    {
        public Root()
        {
            Projects = new ProjectCollection(this);
            Manufacturers = new ManufacturerCollection(this);
            CytezaMasterData = new CytezaMasterData { ParentInternal = this };
            var namespaces = new XmlNamespaceManager(new NameTable());
            namespaces.AddNamespace("cyteza", ProjectFile.Namespace);
            NamespaceResolver = namespaces;
        }

        /// <summary>The language of product texts; the stand-in keeps them in one language.</summary>
        public static CultureInfo ProductLanguage => CultureInfo.CurrentUICulture;

        public ProjectCollection Projects { get; }
        public ManufacturerCollection Manufacturers { get; }
        public CytezaMasterData CytezaMasterData { get; }
        public IXmlNamespaceResolver NamespaceResolver { get; }

        /// <summary>The database the bus stack reads product and project data from: this root itself.</summary>
        public Root EtsDatabase => this;

        /// <summary>The number of devices the program's licence allows: the stand-in holds no licence, so none.</summary>
        public uint LicenseDeviceLimit => 0;
    }
}
