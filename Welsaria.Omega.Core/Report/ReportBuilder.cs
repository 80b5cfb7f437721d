/*
 * Builds the printable report of an installation: the installation (buildings, floors, rooms,
 * devices with their addresses, links with their group addresses, scenes) and the metadata given
 * by the caller are written as XML, the XSLT template turns it into a flow document (XAML), and
 * the document is paginated at the page size asked for. The corporate logo is handed to the
 * template as a file path (logoPath).
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Xsl;
using Welsaria.Omega.Core.Design;
using Welsaria.Omega.Core.Model;

namespace Welsaria.Omega.Core.Report
{
    public class ReportBuilder
    {
        private readonly Installation installation;
        private readonly Stream xsltStream;

        public ReportBuilder(Installation installation, Stream xsltStream)
        {
            this.installation = installation;
            this.xsltStream = xsltStream;
        }

        /// <summary>
        /// The picture shown at the top of the report, or null.
        /// </summary>
        public Stream CorporateLogo { get; set; }

        /// <summary>
        /// Whether a device's place in the bus topology is valid; null takes every device as valid.
        /// </summary>
        public Func<BusDevice, bool> HasValidTopology { get; set; }

        /// <summary>
        /// Texts handed to the template (project name, customer, labels ...), by key.
        /// </summary>
        public Dictionary<string, string> Metadata { get; } = new Dictionary<string, string>();

        /// <summary>
        /// The data the template reads.
        /// </summary>
        public XDocument BuildReportData()
        {
            var root = new XElement("report",
                new XElement("metadata", Metadata.Select(m => new XElement("entry", new XAttribute("key", m.Key), m.Value ?? string.Empty))));
            foreach (var building in installation.GetBuildings())
                root.Add(DomainElement(building));
            root.Add(new XElement("links", installation.Links.Select(l => new XElement("link",
                new XAttribute("name", l.Name ?? string.Empty),
                new XAttribute("type", l.LinkType),
                installation.GroupAddresses.Where(a => a.LinkId == l.Id).Select(a => a.Address).Distinct()
                    .Select(a => new XElement("groupAddress", Strings.GaToString(a)))))));
            root.Add(new XElement("scenes", installation.Scenes.Select(s => new XElement("scene",
                new XAttribute("number", s.Number), new XAttribute("name", s.Name ?? string.Empty), s.Description ?? string.Empty))));
            return new XDocument(root);
        }

        /// <summary>
        /// The report paginated at the page size (in device-independent pixels).
        /// </summary>
        public DocumentPaginator GetPrintableDocument(double pageWidth, double pageHeight)
        {
            var data = BuildReportData();
            if (CorporateLogo != null)
            {
                var logoPath = Path.Combine(Path.GetTempPath(), "report-logo-" + Guid.NewGuid().ToString("N") + ".png");
                using (var file = File.Create(logoPath))
                    CorporateLogo.CopyTo(file);
                data.Root.Element("metadata").Add(new XElement("entry", new XAttribute("key", "logoPath"), new Uri(logoPath).AbsoluteUri));
            }

            var transform = new XslCompiledTransform();
            using (var reader = XmlReader.Create(xsltStream))
                transform.Load(reader);
            var output = new StringWriter();
            using (var writer = XmlWriter.Create(output, transform.OutputSettings))
                transform.Transform(data.CreateReader(), writer);

            var document = (FlowDocument)XamlReader.Parse(output.ToString());
            document.PageWidth = pageWidth;
            document.PageHeight = pageHeight;
            document.ColumnWidth = pageWidth;
            return ((IDocumentPaginatorSource)document).DocumentPaginator;
        }

        private XElement DomainElement(Domain domain) =>
            new XElement("domain",
                new XAttribute("name", domain.Name ?? string.Empty),
                new XAttribute("type", domain.DomainType),
                domain.Devices.Select(DeviceElement),
                domain.Children.Select(DomainElement));

        private XElement DeviceElement(AbstractDevice device)
        {
            var element = new XElement("device",
                new XAttribute("name", device.Name ?? string.Empty),
                new XAttribute("model", (device as BusDevice)?.CatalogProduct?.Model ?? (device as PowerDevice)?.Product?.Model ?? string.Empty));
            if (device is BusDevice busDevice)
            {
                element.Add(new XAttribute("address", Strings.IaToString(busDevice.PhysicalDevice) ?? string.Empty));
                element.Add(new XAttribute("validTopology", HasValidTopology?.Invoke(busDevice) ?? true));
            }
            return element;
        }
    }
}
