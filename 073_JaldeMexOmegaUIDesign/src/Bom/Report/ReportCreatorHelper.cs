/*
 * Builds the report package for one project inside a temporary folder, then zips that folder to a
 * path the user picks. CreateReportZip sets the order of work. It collects the bus devices, writes
 * the customer PDF and the end-user PDF, exports group addresses, writes the bill-of-materials CSV
 * and zips the folder last. Each PDF is rendered from an XSLT template through ReportBuilder into
 * an OXPS package and then converted to PDF. The remaining private helpers build display names
 * from domains, devices, loads and datapoint sizes. GetGroupAddressNames picks one readable name
 * for each group address in an installation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Xsl;
using JaldeMex.Omega.Configuration;
using Welsaria.Omega.Core;
using Welsaria.Omega.Core.Design;
using Welsaria.Omega.Core.Library.ChannelTypes;
using Welsaria.Omega.Core.Library.Products;
using Welsaria.Omega.Core.Model;
using System.IO;
using System.Xml.Serialization;
using Welsaria.Omega.Core.Library;
using Welsaria.Omega.Core.Library.Catalog;
using System.Text;
using System.Windows.Controls;
using NLog;
using JaldeMex.Omega.UI.Design.Bom.Report;
using JaldeMex.Omega.UI.Design.Resources;
using JaldeMex.Omega.Services.ProjectManagement;
using System.Windows;
using JaldeMex.Omega.Common.Controls;
using System.Windows.Documents;
using System.Globalization;
using JaldeMex.Omega.AppPreferences.AppSettings;
using System.IO.Packaging;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;
using System.Windows.Xps.Serialization;
using PdfSharp.Xps;
using JaldeMex.Omega.Common.Toolkit;
using Welsaria.Omega.Core.Report;
using AppSettings = JaldeMex.Omega.AppPreferences.AppSettings;

namespace JaldeMex.Omega.UI.Design.Bom.Report
{
    public partial class ReportCreatorHelper : IReportCreatorHelper
    {
        /// <summary>
        /// One static logger shared by all instances; each error handler below logs the exception
        /// here before showing a dialog.
        /// </summary>
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Resolved once in the constructor and used by every catch block to tell the user that a
        /// step failed.
        /// </summary>
        private IDialogService dialogService;


        public ReportCreatorHelper()
        {
           // The service must be registered in the DI container before this helper is constructed,
           // because GetRequiredService is asked for it.
           dialogService = DIHelper.GetRequiredService<IDialogService>() as IDialogService;
        }


        /// <summary>
        /// Create Zip file which contain excel and csv.
        /// </summary>
        public void CreateReportZip(OmegaProject project, string tempFolder)
        {
            // The device list is gathered before any file is written, so the CSV reflects the
            // installation as it stood when the export began.
            var allDevicesToExport = GetAllDroppedBusesInCurrentInstallation(project);
            // The customer report (false) is written before the end-user report (true); both go
            // into the same temporary folder under different file-name suffixes.
            SaveReport(tempFolder,project, false);
            SaveReport(tempFolder, project, true);
            GroupAddressExportInEsf(tempFolder, project);
            CreateCSV(tempFolder, allDevicesToExport,project);
            // Zipping must come last: it packs whatever is in the temporary folder at that moment
            // and then deletes the folder, so any later file would be lost.
            CreateZipFile(tempFolder, project);
        }

        private List<BomDevice> GetAllDroppedBusesInCurrentInstallation(OmegaProject project)
        {
            // Only devices of DeviceType.BusDevice are requested; the cast below also skips any
            // entry that is not a BusDevice instance.
            var allDevices = project.Installation.GetDevices(DeviceType.BusDevice);
            var busDevices = new List<BomDevice>();
            foreach (var device in allDevices)
            {
                var functionalDevice = device as BusDevice;
                // Sdo bus devices are left out of the bill of materials; every other bus type is
                // wrapped in a BomDevice.
                if (functionalDevice != null && functionalDevice.BusType != BusType.Sdo)
                {
                    var bomDev = new BomDevice(functionalDevice);
                    busDevices.Add(bomDev);
                }
            }

            return busDevices;
        }



        /// <summary>
        /// Treats two group addresses as equal when their numeric Address matches, whatever their
        /// link, function or device; the hash is the address itself, so equal items always hash
        /// alike.
        /// </summary>
        private class DistinctGroupAddressByAddress:IEqualityComparer<GroupAddress>
        {
            public bool Equals(GroupAddress x, GroupAddress y)
            {
                return x.Address == y.Address;
            }

            public int GetHashCode(GroupAddress obj)
            {
                return obj.Address;
            }
        }

        /// <summary>
        /// Returns one name per distinct group address number, keyed by that number. Several
        /// GroupAddress objects can share a number, so each number is resolved once: a supervision
        /// entry wins, otherwise the first non-external link wins, otherwise an external link's
        /// functions decide. Any number still unnamed falls back to Strings.GaToString of the
        /// address.
        /// </summary>
        public IDictionary<int, string> GetGroupAddressNames(Installation inst)
        {
            var groupAddressNames = new Dictionary<int, string>();
            // Caches each domain's short path by DomainId, so devices in the same domain compute
            // it only once per call.
            var domainNames = new Dictionary<int, string>();

            // Inside this method, calls to GetDomainName resolve to this local function and not to
            // the private method of the same name, so group address names use the "/"-separated
            // short path.
            string GetDomainName(AbstractDevice device)
            {
                if (!domainNames.TryGetValue(device.DomainId, out var domainName))
                {
                    domainName = device.Domain.GetShortPath(true, "/");
                    domainNames[device.DomainId] = domainName;
                }

                return domainName;
            }

            void CreateAddressName(GroupAddress ga)
            {
                // First throws if the channel type has no datapoint with this DatapointId, so
                // every named address must point at a datapoint of its own channel type.
                var datapoint = ga.Function.Channel.Type.Datapoints.First(dp => dp.Id == ga.DatapointId);
                // Example: an abbreviation "SW" with the localized label "Switching" gives "SW
                // (Switching)".
                var datapointAbbrev = $"{datapoint.MainCC.Abbrev} ({LocalizationManager.Label(datapoint.MainCC)})";

                // Prefers the first connected function as the subject of the name; the explicit
                // cast throws if that function is not a PowerDevice.
                var relatedDevice = (PowerDevice)ga.Function.WithCache().GetConnectedFunctions().FirstOrDefault();

                if (relatedDevice != null)
                {
                    // Format is "domain - load name - datapoint", for example "Floor1/Office -
                    // Lamp - SW (Switching)".
                    groupAddressNames[ga.Address] = $"{GetDomainName(relatedDevice)} - {relatedDevice.Name} - {datapointAbbrev}";
                }
                else
                {
                    // With no connected load, the name uses the owning device and its function:
                    // "domain - device/function - datapoint".
                    groupAddressNames[ga.Address] = $"{GetDomainName(ga.Device)} - {ga.Device.Name}/{ga.Function.Name} - {datapointAbbrev}";
                }
            }

            // The group address list is materialized with ToList and grouped by numeric address,
            // so each iteration handles every object that shares one address number.
            foreach (var multipleGroupAddress in inst.GetGroupAddresses(false, true, true, true)
                                                     .ToList()
                                                     .GroupBy(c => c.Address))
            {
                // A supervision entry, when present, names the whole address, and no link-based
                // choice is made.
                var supervisorGroupAddress = multipleGroupAddress.FirstOrDefault(c => c.IsSupervision);
                if (supervisorGroupAddress != null)
                {
                    CreateAddressName(supervisorGroupAddress);
                }
                else
                {
                    // Order in which they were created (lowest LinkId first) ("Office 1", then "Office 2", ...)
                    foreach (var sameLinkIdGroupAddress in multipleGroupAddress.GroupBy(c => c.LinkId).OrderBy(c => c.Key))
                    {
                        // The first link group in LinkId order whose first entry is on a
                        // non-external link names the address after that link and stops the
                        // search; for example, the link "Office 1" gives "Office 1 - SW
                        // (Switching)".
                        if (sameLinkIdGroupAddress.First().Link.LinkType != LinkType.External)
                        {
                            var firstLocalGroupAddress = sameLinkIdGroupAddress.First();
                            var datapoint = firstLocalGroupAddress.Function.Channel.Type.Datapoints.First(dp => dp.Id == firstLocalGroupAddress.DatapointId);
                            var datapointAbbrev = $"{datapoint.MainCC.Abbrev} ({LocalizationManager.Label(datapoint.MainCC)})";
                            groupAddressNames[firstLocalGroupAddress.Address] = $"{firstLocalGroupAddress.Link.Name} - {datapointAbbrev}";
                            break;
                        }

                        // On an external link, the entries are sorted by FunctionId and split by
                        // function direction. Out counts as send, In counts as receive, and
                        // anything else counts as internal. Each variable keeps the last entry
                        // seen, which is the one with the highest FunctionId.
                        GroupAddress externalSendGroupAddress = null;
                        var externalSendGroupAddressCount = 0;

                        GroupAddress externalReceiveGroupAddress = null;
                        var externalReceiveGroupAddressCount = 0;

                        GroupAddress internalGroupAddress = null;
                        var internalGroupAddressCount = 0;

                        foreach (var groupAddress in sameLinkIdGroupAddress.OrderBy(c => c.FunctionId))
                        {
                            if (groupAddress.Function.Direction == FunctionDirection.Out)
                            {
                                externalSendGroupAddress = groupAddress;
                                externalSendGroupAddressCount++;
                            }
                            else if (groupAddress.Function.Direction == FunctionDirection.In)
                            {
                                externalReceiveGroupAddress = groupAddress;
                                externalReceiveGroupAddressCount++;
                            }
                            else
                            {
                                internalGroupAddress = groupAddress;
                                internalGroupAddressCount++;
                            }
                        }

                        // Exactly one receiving function on the link names the address and ends
                        // the search, however many senders there are.
                        if (externalReceiveGroupAddressCount == 1)
                        {
                            CreateAddressName(externalReceiveGroupAddress);
                            break;
                        }
                        else if (externalSendGroupAddressCount > 0 && internalGroupAddressCount == 1 && externalReceiveGroupAddressCount == 0)
                        {
                            CreateAddressName(internalGroupAddress);
                            break;
                        }
                        else if (externalSendGroupAddress != null)
                        {
                            CreateAddressName(externalSendGroupAddress);
                        }
                        else if (internalGroupAddress != null)
                        {
                            CreateAddressName(internalGroupAddress);
                        }
                        else if (externalReceiveGroupAddress != null)
                        {
                            CreateAddressName(externalReceiveGroupAddress);
                        }
                    }
                }

                // Runs for every address number, so the result always holds one entry per distinct
                // address, even when no rule above produced a name.
                if (!groupAddressNames.ContainsKey(multipleGroupAddress.Key))
                {
                    groupAddressNames[multipleGroupAddress.Key] = Strings.GaToString(multipleGroupAddress.Key);
                }
            }

            return groupAddressNames;
        }



        /// <summary>
        /// Joins the domain name and the device name with "_"; a device without a name gives
        /// "domain_".
        /// </summary>
        private string GetDomainAndName(BusDevice device)
        {
            // Uses the private underscore-joined GetDomainName, so a floor device comes out like
            // "Building_Floor_Device".
            var domainName = GetDomainName(device);
            var deviceName = string.Empty;
            if (device != null && device.Name!=null)
            {
                deviceName = device.Name; 
            }

            return domainName + "_" + deviceName;
        }


        /// <summary>
        /// Returns the name of the power device reached through the function's first panel
        /// connector. Connectors with no power device attached are removed from their domain
        /// through PanelDesigner while the list is scanned. When the function has no panel
        /// connectors, the name is taken from a newly constructed PowerDevice.
        /// </summary>
        private string GetAssociatedProduct(BusFunction busFunc)
        {
            var allPanelConnector =  busFunc.GetPanelConnectors();
            PowerDevice pd=new PowerDevice();
            if (allPanelConnector != null && allPanelConnector.Any() && allPanelConnector.First()!=null)
            {
                foreach (var panelConnector in allPanelConnector)
                {
                    if (panelConnector.GetPowerDevices(true).FirstOrDefault() == null)
                    {
                        PanelDesigner.DeletePanelConnector(panelConnector.Domain, panelConnector);
                    }
                }
                var firstPc=allPanelConnector.FirstOrDefault();
                if (firstPc != null) pd = firstPc.GetPowerDevices(true).FirstOrDefault() ?? pd;
            }
          
            return pd.Name;
        }


        /// <summary>
        /// Concatenates "domain_loadName" for every function connected to any function of the
        /// device, joined by "_". Example: loads Lamp and Blind in the office "Office" give
        /// "Office_Lamp_Office_Blind". A device with no Product gives an empty string.
        /// </summary>
        private string GetLoadsInActuatorName(AbstractDevice device)
        {
            var loadsInActuatorName = string.Empty;
            var busDevice = (device as BusDevice);
            if (busDevice.Product != null)
            {
                foreach (var abstractFunction in busDevice.GetFunctions())
                {
                    foreach (var relatedDevice in abstractFunction.GetConnectedFunctions())
                    {
                       var domainName = GetDomainName(relatedDevice.Device);

                        // The empty-string check avoids a leading "_" on the first entry; later
                        // entries get a "_" separator before them.
                        if (loadsInActuatorName == string.Empty)
                        {
                            loadsInActuatorName = loadsInActuatorName + domainName + "_" + relatedDevice.Name;
                        }
                        else
                        {
                            loadsInActuatorName = loadsInActuatorName + "_" + domainName + "_" + relatedDevice.Name;
                        }
                    }
                }
            }
            return loadsInActuatorName;
        }


        /// <summary>
        /// Builds a domain label from the domain hierarchy. A floor gives "parent_floor". A zone
        /// with a grandparent gives "grandparent_parent_zone". An office gives its own name. A
        /// cabinet gives "cabinet_deviceName". Any other domain type, or a zone without a
        /// grandparent, yields an empty string.
        /// </summary>
        private string GetDomainName(AbstractDevice device)
        {
            var relatedDomain = device.Domain;
            var domainName = string.Empty;
            if (relatedDomain.DomainType == DomainType.Floor)
            {
                domainName = relatedDomain.Parent.Name + "_" + relatedDomain.Name;
            }
            else if (relatedDomain.DomainType == DomainType.Zone && relatedDomain.Parent.Parent != null)
            {
                // Example: the zone "North" on floor "Level1" in building "B1" gives
                // "B1_Level1_North".
                domainName = relatedDomain.Parent.Parent.Name + "_" + relatedDomain.Parent.Name + "_" +
                             relatedDomain.Name;
            }
            else if (relatedDomain.DomainType == DomainType.Office)
            {
                domainName = relatedDomain.Name;
            }
            else if (relatedDomain.DomainType == DomainType.Cabinet)
            {
                var name = device.Name;
                domainName = relatedDomain.Name + "_" + name;
            }
            return domainName;
        }

        /// <summary>
        /// Maps a datapoint size in bits to a label for display: 8 gives "(1 Byte)" and 16 gives
        /// "(2 Byte)". Sizes not listed, including 0, fall back to "(1 Bit)".
        /// </summary>
        private string GetStringDptFromDptSize(int datapointDptSize)
        {
            string returnString;
            switch (datapointDptSize)
            {
                case 1:
                    returnString = "(1 Bit)";
                    break;
                case 4:
                    returnString = "(4 Bit)";
                    break;
                case 8:
                    returnString = "(1 Byte)";
                    break;
                case 16:
                    returnString = "(2 Byte)";
                    break;
                case 24:
                    returnString = "(3 Byte)";
                    break;
                case 32:
                    returnString = "(4 Byte)";
                    break;
                default:
                    returnString = "(1 Bit)";
                    break;
            }
            return returnString;
        }



        /// <summary>
        /// Save a report based on xslt templates that contains information in .xml file
        /// </summary>
        private void SaveReport(string tempFolderPath, OmegaProject project, bool usertemplate)
        {
            // Errors are logged and shown but not rethrown, so CreateReportZip goes on with the
            // other exports even if one PDF fails.
            try
            {
                // The suffix keeps the two reports apart in the shared temporary folder, for
                // example "Villa_User Report.pdf" and "Villa_Customer Report.pdf".
                var fileName = project.Project.ProjectName;
                if (usertemplate)
                    fileName += "_User Report";
                else
                    fileName += "_Customer Report";

                // These dimensions are passed unchanged to ReportBuilder.GetPrintableDocument as
                // the page width and height.
                double pageWidth = 793.632; 
                double pageHeight = 1122.432;  

                // The result can be null when the template file is missing or document creation
                // fails; in that case no report file is written.
                DocumentPaginator documentPaginator = CreateReportDocument(pageWidth, pageHeight, project, usertemplate);
                if (documentPaginator == null)
                    return;
                
                var oxpsFilePath = Path.Combine(tempFolderPath, fileName + ".oxps");

                // The nested usings dispose the XpsDocument, then the package, then the file
                // stream, so the OXPS file is fully written and closed before the converter reads
                // it from disk.
                using (var oxpsFile = new FileStream(oxpsFilePath, FileMode.Create, FileAccess.ReadWrite))
                {
                    using (var package = Package.Open(oxpsFile, FileMode.Create, FileAccess.ReadWrite))
                    {
                        using (var xpsDocument = new XpsDocument(package, CompressionOption.Normal))
                        {
                            XpsSerializationManager xpsManager = new XpsSerializationManager(new XpsPackagingPolicy(xpsDocument), false);
                            xpsManager.SaveAsXaml(documentPaginator);
                            // Commit flushes the serialized pages into the package; without it,
                            // the disposed document would hold no content.
                            xpsManager.Commit();
                        }
                    }
                }

                //convert oxps to pdf
                var pdfFilePath = Path.Combine(tempFolderPath, fileName + ".pdf");
               
                // PDFsharp's XpsConverter reads the OXPS file and writes the PDF next to it. The
                // intermediate OXPS is then deleted so only the PDF goes into the zip.
                XpsConverter.Convert(oxpsFilePath, pdfFilePath, 0);
                File.Delete(oxpsFilePath);
            }
            catch (Exception e)
            {
                logger.Error(e, "Error while saving PDF report: {0} ", e);
                var messageError = Resources_Design.msgErrorSaveReport;
                dialogService.ShowDialog(messageError, true, Resources_Design.errorModalTitle);
            }
        }

        /// <summary>
        /// Loads the XSLT template and the corporate logo from folders beside the executing
        /// assembly. It fills ReportBuilder.Metadata with project fields and localized labels and
        /// returns the paginator of the printable document. It returns null if the template file
        /// does not exist or if building the document throws.
        /// </summary>
        private DocumentPaginator CreateReportDocument(double pageWidth, double pageHeight, OmegaProject project, bool userTemplate)
        {
            
            string xsltFile;
            
            // The end-user report and the installation (customer) report use different templates;
            // the same flag also picks several section titles and adds the end-user-only labels
            // below.
            if (userTemplate)
                xsltFile = "endUserReportTemplate.xslt";
            else
                xsltFile = "installationReportTemplate.xslt";

            var reportDirectory = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            // Templates are expected under "Bom\Report" relative to the assembly directory, not
            // the working directory.
            var templateFilePath = Path.Combine(reportDirectory, @"Bom\Report", xsltFile);
            if (!File.Exists(templateFilePath))
                return null;

            using (var xsltFileStream = new FileStream(templateFilePath, FileMode.Open, FileAccess.Read))
            {
                var logoPath = @"Images\Logo-JaldeMex.png";
                // The logo file is opened with FileMode.Open, so a missing logo throws here rather
                // than returning null as a missing template does.
                using (var corporateLogoFileStream = new FileStream(Path.Combine(reportDirectory, logoPath), FileMode.Open, FileAccess.Read))
                {
                    var reportBuilder = new ReportBuilder(project.Installation, xsltFileStream)
                    {
                        CorporateLogo = corporateLogoFileStream,
                        HasValidTopology = device =>
                        {
                            // Only Tp1 devices get a topology check; every other bus type counts
                            // as valid.
                            if (device.BusType == BusType.Tp1)
                            {
                                var smode = (SModeDevice)device.PhysicalDevice;
                                // Valid when the line address is above 0 or the segment differs
                                // from 4. A null Line makes the lifted comparison false, so the
                                // segment alone decides.
                                return smode.Line?.Address > 0 || smode.Segment != 4;
                            }

                            return true;
                        }
                    };

                    // Plain keys carry project and customer data; the "i18n." keys below carry
                    // localized captions, all handed to the report builder as metadata.
                    reportBuilder.Metadata.Add("company", AppSettings.Preferences.Instance.Infos.CompanyName);
                    reportBuilder.Metadata.Add("project", project.Project.LastSaveProjectName);
                    reportBuilder.Metadata.Add("projectType", project.Project.ProjectType.ToString());
                    reportBuilder.Metadata.Add("customer", project.Project.CustomerName);
                    reportBuilder.Metadata.Add("address", project.Project.CustomerAddress);
                    reportBuilder.Metadata.Add("city", project.Project.CustomerTown);
                    // Projects with CustomerCountry set to Undefined resolve the country from the
                    // older CustomerCountryIndex.
                    var country = project.Project.CustomerCountry != CountryEnum.Undefined ? Country.GetCountryByEnum(project.Project.CustomerCountry) : Country.GetCountryFromOldIndex(project.Project.CustomerCountryIndex);
                    reportBuilder.Metadata.Add("country", country.ToString());
                    // The invariant culture keeps "." as the decimal separator whatever the UI
                    // locale, for example "120.5 m²".
                    reportBuilder.Metadata.Add("area", project.Project.Surface.ToString(CultureInfo.InvariantCulture) + " m²");
                    // The date uses the current culture's short date format, unlike the area
                    // above.
                    reportBuilder.Metadata.Add("date", DateTime.Today.ToShortDateString());

                    // Common
                    reportBuilder.Metadata.Add("i18n.reportTitle", userTemplate ? Resources_Design.txtUserReport : Resources_Design.txtInstallationReport);
                    reportBuilder.Metadata.Add("i18n.customerName", Resources_Design.txtReportCustomerName);
                    reportBuilder.Metadata.Add("i18n.projectAddress", Resources_Design.txtReportAddress);
                    reportBuilder.Metadata.Add("i18n.town", Resources_Design.txtReportTown);
                    reportBuilder.Metadata.Add("i18n.country", Resources_Design.txtReportCountry);
                    reportBuilder.Metadata.Add("i18n.projectArea", Resources_Design.txtReportArea);

                    //Installation report
                    reportBuilder.Metadata.Add("i18n.inventoryTitle", Resources_Design.txtReportlistDevices);
                    reportBuilder.Metadata.Add("i18n.deviceReference", Resources_Design.txtReportReference);
                    reportBuilder.Metadata.Add("i18n.deviceDesignation", Resources_Design.txtReportDesignation);
                    reportBuilder.Metadata.Add("i18n.quantity", Resources_Design.txtReportQuantity);
                    reportBuilder.Metadata.Add("i18n.consumption", Resources_Design.txtReportConsumption);
                    reportBuilder.Metadata.Add("i18n.nbModules", Resources_Design.txtReportModules);
                    reportBuilder.Metadata.Add("i18n.topologyTitle", Resources_Design.txtReportTopology);
                    reportBuilder.Metadata.Add("i18n.invalidTopology", Resources_Design.txtReportInvalidTopology);
                    reportBuilder.Metadata.Add("i18n.segment", Resources_Design.txtReportSegment);


                    // The loads and links section titles differ between the two reports, while
                    // most of the other captions are shared.
                    reportBuilder.Metadata.Add("i18n.loadsTitle", userTemplate ? Resources_Design.txtReportUserListLoads : Resources_Design.txtReportListLoads);
                    reportBuilder.Metadata.Add("i18n.panelsTitle", Resources_Design.txtReportPanelwiring);
                    reportBuilder.Metadata.Add("i18n.generalDevices", Resources_Design.txtReportGeneralDevices);
                    reportBuilder.Metadata.Add("i18n.controllers", Resources_Design.txtReportControllers);
                    reportBuilder.Metadata.Add("i18n.linksTitle", userTemplate ? Resources_Design.txtReportUserFloorInstall : Resources_Design.txtReportFloorInstall);
                    reportBuilder.Metadata.Add("i18n.channel", Resources_Design.txtReportChannel);
                    reportBuilder.Metadata.Add("i18n.parameters", Resources_Design.txtReportParameters);
                    reportBuilder.Metadata.Add("i18n.connectedLoads", Resources_Design.txtReportConnectLoads);
                    reportBuilder.Metadata.Add("i18n.deviceParameters", Resources_Design.txtReportGeneral);
                    reportBuilder.Metadata.Add("i18n.preset", Resources_Design.txtReportPreset);
                    reportBuilder.Metadata.Add("i18n.scenesTitle", Resources_Design.txtReportScenes);
                    reportBuilder.Metadata.Add("i18n.inputs", Resources_Design.txtReportInputs);
                    reportBuilder.Metadata.Add("i18n.outputs", Resources_Design.txtReportOutputs);
                    reportBuilder.Metadata.Add("i18n.valueOff", Resources_Design.txtReportOff);
                    reportBuilder.Metadata.Add("i18n.valueOn", Resources_Design.txtReportOn);
                    reportBuilder.Metadata.Add("i18n.valueOpened", Resources_Design.txtReportOpened);
                    reportBuilder.Metadata.Add("i18n.valueClosed", Resources_Design.txtReportClosed);
                    reportBuilder.Metadata.Add("i18n.valueComfort", Resources_Design.txtReportComfort);
                    reportBuilder.Metadata.Add("i18n.valueStandby", Resources_Design.txtReportStandby);
                    reportBuilder.Metadata.Add("i18n.valueNight", Resources_Design.txtReportNight);
                    reportBuilder.Metadata.Add("i18n.valueProtection", Resources_Design.txtReportProtection);

                    // End-User report
                    if (userTemplate)
                    {
                        reportBuilder.Metadata.Add("i18n.validation", Resources_Design.txtReportUservalidation);
                        reportBuilder.Metadata.Add("i18n.feedback", Resources_Design.txtReportUserfeedback);
                        reportBuilder.Metadata.Add("i18n.validation.loads", Resources_Design.txtReportUservalidationloads);
                        reportBuilder.Metadata.Add("i18n.validation.functions", Resources_Design.txtReportUservalfunctions);
                        reportBuilder.Metadata.Add("i18n.validation.ui", Resources_Design.txtReportUservalidationUi);

                        reportBuilder.Metadata.Add("i18n.isListComplete", Resources_Design.txtReportUserisListComplete);
                        reportBuilder.Metadata.Add("i18n.areYouSatisfied", Resources_Design.txtReportUserareYouSatisfied);
                        reportBuilder.Metadata.Add("i18n.yes", Resources_Design.txtReportUseryes);
                        reportBuilder.Metadata.Add("i18n.no", Resources_Design.txtReportUserNo);
                        reportBuilder.Metadata.Add("i18n.myNotes", Resources_Design.txtReportUsermyNotes);
                        reportBuilder.Metadata.Add("i18n.signature", Resources_Design.txtReportUsersignature);
                        reportBuilder.Metadata.Add("i18n.beforeInstallation", Resources_Design.txtReportUserbeforeInstallation);
                        reportBuilder.Metadata.Add("i18n.linksDevices", Resources_Design.txtReportUserlinksDevices);

                        reportBuilder.Metadata.Add("i18n.uiTitle", Resources_Design.txtReportUservalidationUi);
                        reportBuilder.Metadata.Add("i18n.uiDesc", Resources_Design.txtReportUseruiDesc);
                        reportBuilder.Metadata.Add("i18n.uiDevice", Resources_Design.txtReportUseruiDevice);

                        reportBuilder.Metadata.Add("i18n.uiOnOff", Resources_Design.txtReportUseruiOnOff);
                        reportBuilder.Metadata.Add("i18n.uiDimming", Resources_Design.txtReportUseruiDimming);
                        reportBuilder.Metadata.Add("i18n.uiFailure", Resources_Design.txtReportUseruiFailure);
                        reportBuilder.Metadata.Add("i18n.uiOpenClose", Resources_Design.txtReportUseruiOpenClose);
                        reportBuilder.Metadata.Add("i18n.uiHeight", Resources_Design.txtReportUseruiHeight);
                        reportBuilder.Metadata.Add("i18n.uiSlats", Resources_Design.txtReportUseruiSlats);
                        reportBuilder.Metadata.Add("i18n.uiIndicator", Resources_Design.txtReportUseruiIndicator);
                        reportBuilder.Metadata.Add("i18n.uiText", Resources_Design.txtReportUseruiText);
                        reportBuilder.Metadata.Add("i18n.uiSetpoint", Resources_Design.txtReportUseruiSetpoint);
                        reportBuilder.Metadata.Add("i18n.uiRoomTemperature", Resources_Design.txtReportUseruiRoomTemperature);
                        reportBuilder.Metadata.Add("i18n.uiMode", Resources_Design.txtReportUseruiMode);
                        reportBuilder.Metadata.Add("i18n.uiFanSpeed", Resources_Design.txtReportUseruiFanSpeed);
                        reportBuilder.Metadata.Add("i18n.uiTemperature", Resources_Design.txtReportUseruiTemperature);
                        reportBuilder.Metadata.Add("i18n.uiLuminosity", Resources_Design.txtReportUseruiLuminosity);
                        reportBuilder.Metadata.Add("i18n.uiWindSpeed", Resources_Design.txtReportUseruiWindSpeed);
                        reportBuilder.Metadata.Add("i18n.uiRain", Resources_Design.txtReportUseruiRain);
                        reportBuilder.Metadata.Add("i18n.uiAuto", Resources_Design.txtReportUseruiAuto);
                        reportBuilder.Metadata.Add("i18n.uiCO2", Resources_Design.txtReportUseruiCO2);
                        reportBuilder.Metadata.Add("i18n.uiHumidity", Resources_Design.txtReportUseruiHumidity);
                        reportBuilder.Metadata.Add("i18n.installationValidationTitle", Resources_Design.txtReportUserinstallationValidationTitle);
                    }

                    try
                    {
                        // Called while both file streams are still open, so the builder can read
                        // the template and the logo during document creation.
                        return reportBuilder.GetPrintableDocument(pageWidth, pageHeight);
                    }
                    catch (Exception e)
                    {
                        logger.Error(e, "Error while creating report doc file: {0}", e);
                        var messageError = Resources_Design.msgErrorCreateDocFileReport;
                        dialogService.ShowDialog(messageError, true, Resources_Design.errorModalTitle);
                        // Closing the logo stream here is harmless, since the enclosing using
                        // disposes it again on exit.
                        corporateLogoFileStream.Close();
                        return null;
                    }
                }
            }
        }
        /// <summary>
        /// Create the zip file contained the 2 report and all .csv files
        /// </summary>
        /// <param name="tempFolderPath"></param>
        /// <param name="project"></param>
        private void CreateZipFile(string tempFolderPath, OmegaProject project)
        {
            try
            {
                // Clears any busy cursor override so the save dialog shows the normal pointer.
                System.Windows.Input.Mouse.OverrideCursor = null;
                Microsoft.Win32.SaveFileDialog saveDialog =
                    new Microsoft.Win32.SaveFileDialog()
                    {
                        InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                        FileName = project.Project.ProjectName + "_Report",
                        Filter = @"Zip Files (*.zip)|*.zip|All Files (*.*)|*.*",
                        FilterIndex = 1
                    };

                // ShowDialog returns a nullable bool; only an explicit true counts as
                // confirmation, so closing the dialog counts as cancel.
                if (saveDialog.ShowDialog() == true)
                {
                    // ZipFile.CreateFromDirectory throws if the destination file already exists,
                    // so an existing file chosen by the user is removed first.
                    if (File.Exists(saveDialog.FileName))
                    {
                        File.Delete(saveDialog.FileName);
                    }
                    // Every file left in the temporary folder goes into the archive, including the
                    // PDFs, the CSV and the group address export.
                    System.IO.Compression.ZipFile.CreateFromDirectory(tempFolderPath, saveDialog.FileName);
                    Directory.Delete(tempFolderPath, true);
                }
                else
                {
                    // On cancel the temporary folder is still removed, so the generated files are
                    // discarded.
                    if (Directory.Exists(tempFolderPath))
                    {
                        Directory.Delete(tempFolderPath, true);
                    }
                }
            }
            catch (Exception e)
            {
                logger.Error(e,"Error while creating zip file: {0}", e);
                var messageError = Resources_Design.msgErrorCreateZipFile;
                dialogService.ShowDialog(messageError, true, Resources_Design.errorModalTitle);
            }
        }

        /// <summary>
        /// Create the CSV file. CSV contain all needed data used by integrator.
        /// </summary>
        /// <param name="folderPath"></param>
        /// <param name="droppedDevices"></param>
        /// <param name="project"></param>
        private void CreateCSV(string folderPath, List<BomDevice> droppedDevices, OmegaProject project)
        {
            // Each group of devices sharing a SelectedFinition becomes one line: "finition;first
            // label;count". Example: three devices with finition "REF1" labelled "Dimmer" give
            // "REF1;Dimmer;3".
            try
            {
                // One line per finition: finition, first label and number of devices
                var refWithSameLabel = droppedDevices
                    .GroupBy(x => x.SelectedFinition,
                             x => x.Label,
                             (key, values) => key + ";" + string.Join(";", values.FirstOrDefault()) + ";" + string.Join(";", values.Count()))
                    .ToList();

                // The CSV is written into the temporary folder so that CreateZipFile packs it with
                // the reports.
                var fileName = project.Project.ProjectName + "_BOM.csv";
                using (var stream = new FileStream(Path.Combine(folderPath, fileName), FileMode.Create))
                {
                    // Encoding.UTF8 writes a byte order mark, so the file starts with it ahead of
                    // the header row.
                    StreamWriter fileWriter = new StreamWriter(stream, Encoding.UTF8);
                    // The header uses the same ";" separator as the data lines: reference,
                    // description and quantity.
                    fileWriter.WriteLine(Resources_Design.titleCommercialRef + ";" + Resources_Design.titleDescription + ";" + Resources_Design.titleQuantity);
                    for (int i = 0; i < refWithSameLabel.Count; i++)
                    {
                        fileWriter.WriteLine(refWithSameLabel[i]);
                    }
                    // Closing the writer flushes the buffered lines; the surrounding using then
                    // disposes the underlying stream.
                    fileWriter.Close();
                }
            }
            catch (Exception e)
            {
                // Errors are logged and shown but not rethrown, so the zip step still runs without
                // the CSV.
                logger.Error(e, "Error while CSV export of BOM: {0}", e);
                var messageError = Resources_Design.msgErrorBomExport;
                dialogService.ShowDialog(messageError, true, Resources_Design.errorModalTitle);
            }
        }
    }
}
