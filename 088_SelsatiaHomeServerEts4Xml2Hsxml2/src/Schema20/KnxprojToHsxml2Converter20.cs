/*
 * Reads a set of parsed project XML inputs and writes one HomeServer output document.
 * ExecuteConversionKnxprojToHsxml2 runs three steps in a fixed order. First it parses project
 * info, manufacturer master data, manufacturer application data, device instances and group
 * addresses into fields. CreateObjecTree then builds a HomeServerProject of devices and their
 * merged com object instances, and records linked group addresses in _deviceInstanceConnectors.
 * CreateOutputDocument groups the connected group address copies by short key, merges them with
 * the full group address list, and saves the serialized result to _hsxmlPath.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selsatia.HomeServer.Ets4Xml2Hsxml2.Interfaces;
using Selsatia.HomeServer.Ets4Xml2Hsxml2.Schema20.HomeServerObjectModel;
using Selsatia.HomeServer.Ets4Xml2Hsxml2.Schema20.Parser;
using Selsatia.HomeServer.Ets4Xml2Hsxml2.Schema20.Serialization;
using Selsatia.HomeServer.Ets4Xml2Hsxml2.Shared;
using ComObject = Selsatia.HomeServer.Ets4Xml2Hsxml2.Shared.ComObject;

namespace Selsatia.HomeServer.Ets4Xml2Hsxml2.Schema20
{
    /// <summary>
    /// Holds all intermediate results in fields, so the public group address properties are only
    /// usable after a conversion has run. _deviceInstanceConnectors is never cleared, so a second
    /// run on the same instance appends to what the first run collected.
    /// </summary>
    internal class KnxprojToHsxml2Converter20 : IKnxprojToHsxml2Converter
    {
        /// <summary>
        /// _installationXmlPath feeds both the device and group address parsers. _workingFolder
        /// with _cytezaNamespace feeds both manufacturer parsers, _projectFolderPath feeds only the
        /// project parser, and _hsxmlPath is only the save target.
        /// </summary>
        private readonly string _hsxmlPath;
        private readonly string _projectFolderPath;
        private readonly string _cytezaNamespace;
        private readonly string _workingFolder;
        private readonly string _installationXmlPath;

        private readonly ManufacturerParser _manufacturerParser = new ManufacturerParser();
        private readonly GroupAddressParser _groupAddressParser = new GroupAddressParser();
        private readonly DeviceInstanceParser _deviceInstanceParser = new DeviceInstanceParser();
        private readonly ProjectParser _projectParser = new ProjectParser();
        private readonly ManufacturerApplicationDataParser _manufacturerApplicationDataParser = new ManufacturerApplicationDataParser();

        /// <summary>
        /// Every group address linked to an active com object instance of any device, in encounter
        /// order; an address linked from several instances appears once per link.
        /// </summary>
        private readonly List<GroupAddress> _deviceInstanceConnectors = new List<GroupAddress>();

        private readonly HomeServerSerializer outputDocumentSerializer = new HomeServerSerializer();
        /// <summary>
        /// These six fields stay null until the parse steps and CreateObjecTree assign them.
        /// </summary>
        private ManufacturerApplicationDataList _manufacturerApplicationData;
        private DevinceInstanceList _devinceInstanceList;
        private GroupAddressList _groupAddresses;
        private ProjectInfo _projectInfo;
        private HomeServerProject _homeServerProject;
        private ManufacturerList _manufacturerMasterData;

        /// <summary>
        /// Only stores the paths; no file is read until ExecuteConversionKnxprojToHsxml2 runs.
        /// </summary>
        public KnxprojToHsxml2Converter20(string workingFolderPath, string cytezaNamespace, string installationXmlPath, string hsxmlPath, string projectFolderPath)
        {
            _projectFolderPath = projectFolderPath;
            _hsxmlPath = hsxmlPath;
            _installationXmlPath = installationXmlPath;
            _workingFolder = workingFolderPath;
            _cytezaNamespace = cytezaNamespace;
        }

        public IEnumerable<GroupAddress> DeviceInstanceConnectors => _deviceInstanceConnectors;

        /// <summary>
        /// Dereferences _groupAddresses, so reading this or ListOfGroupAddresses/ListOfGroupRanges
        /// before a conversion throws a NullReferenceException.
        /// </summary>
        public IEnumerable<GroupAddress> ListOfGroupAddresses => _groupAddresses.Addresses;

        public IEnumerable<GroupRange> ListOfGroupRanges => _groupAddresses.Ranges;


        /// <summary>
        /// The result is always Success when the method returns at all. Parser or lookup exceptions
        /// propagate to the caller, and a defective group address is reported only through
        /// Error.LastEncounteredError.
        /// </summary>
        public ErrorCode ExecuteConversionKnxprojToHsxml2()
        {
            const ErrorCode success = ErrorCode.Success;
            ParseCytezaProjectFiles();
            CreateObjecTree();
            CreateOutputDocument();
            return success;
        }

        /// <summary>
        /// Each parser reads its own inputs and none depends on another's result, but all four must
        /// finish before CreateObjecTree, which reads every resulting field.
        /// </summary>
        private void ParseCytezaProjectFiles()
        {
            CreateProjectInfo();
            CreateMapOfManufacturerNames();
            CreateComObjectsAndComObjectsRefs();
            ParseInstallationFile();
        }

        private void CreateProjectInfo()
        {
            _projectInfo = _projectParser.Create(_projectFolderPath);
        }
        private void CreateMapOfManufacturerNames()
        {
            _manufacturerMasterData = _manufacturerParser.Create(_workingFolder, _cytezaNamespace);
        }

        /// <summary>
        /// Fills _manufacturerApplicationData, from which products, applications, com objects and
        /// com object refs are later looked up per manufacturer id.
        /// </summary>
        private void CreateComObjectsAndComObjectsRefs()
        {
            _manufacturerApplicationData = _manufacturerApplicationDataParser.Create(_workingFolder, _cytezaNamespace);
        }

        /// <summary>
        /// Both parsers read the same installation XML; only the device parser uses the namespace.
        /// </summary>
        private void ParseInstallationFile()
        {
            _devinceInstanceList = _deviceInstanceParser.Create(_installationXmlPath, _cytezaNamespace);
            _groupAddresses = _groupAddressParser.Create(_installationXmlPath);
        }

        /// <summary>
        /// Builds one HomeServer device per parsed device instance, then attaches its com object
        /// instances in two passes: instances listed on the device, then tree entries no listed
        /// instance covers.
        /// </summary>
        private void CreateObjecTree()
        {
            _homeServerProject = new HomeServerProject();
            foreach (var device in _devinceInstanceList.Devices)
            {
                // The manufacturer id is the text before the first '_' of Hardware2ProgramRefId;
                // for "A_B_C" it is "A".
                string manufacturerId = device.Hardware2ProgramRefId.Split('_').FirstOrDefault();
                // The application data and manufacturer master data are used without null checks,
                // while the product and application may be absent and are read with ?. below.
                ManufacturerApplicationData manufacturerApplicationData = _manufacturerApplicationData.GetManufacturerApplicationData(manufacturerId);
                ManufacturerApplicationData.Product deviceProduct = manufacturerApplicationData.GetProduct(device.ProductRefId);
                string applicationProgramRefId = GetApplicationProgramRefId(device.Hardware2ProgramRefId, manufacturerId);
                Application application = manufacturerApplicationData.GetApplication(applicationProgramRefId);
                ManufacturerMasterData manufacturerMasterData = _manufacturerMasterData.Get(manufacturerId);

                // Name falls back to the product text when the device name is null or empty.
                // HasProgram is true exactly when an application was found for the resolved
                // program ref id.
                var homeServerDevice = new HomeServerProject.Device
                {
                    Name = !string.IsNullOrEmpty(device.Name)
                        ? device.Name
                        : deviceProduct?.Text,
                    Address = device.Address,
                    LineAddress = device.LineAddress,
                    AreaAddress = device.AreaAddress,
                    Description = device.Description,
                    OrderNumber = deviceProduct?.OrderNumer,
                    ManufacturerName = manufacturerMasterData.Name,
                    ManufacturerCytezaId = manufacturerMasterData.CytezaManufacturerId,
                    HasProgram = application != null,
                    AppPrgVersion = application?.AppPrgVersion,
                    AppPrgDeviceType = application?.AppPrgDeviceType,
                    AppPrgName = application?.AppPrgName
                };

                // The device is added before its com object instances; they are attached later to
                // this same object.
                _homeServerProject.AddDevice(homeServerDevice);

                foreach (var comObjectRef in device.ComObjectInstanceRefs)
                {
                    // Only instance refs whose id is a key of the device's group address tree are
                    // converted; all others are skipped here and are not added by the second pass
                    // either.
                    if (ComObjectInstanceIdActive(device.GroupAddressTree.AllGroupAddressInstances, comObjectRef))
                    {
                        string resolvedComObjectRefId = ResolveComObjectRefId(comObjectRef, applicationProgramRefId);
                        ComObjectRef comObjectRefById = manufacturerApplicationData.GetComObjectRef(resolvedComObjectRefId, applicationProgramRefId);
                        // The base com object is fetched at most once and only if some field is
                        // missing on the ref. Because GroupAddresses is produced by an iterator,
                        // that fetch may run later, when the group addresses are enumerated.
                        var lazy = new Lazy<ComObject>(() => manufacturerApplicationData.GetComObject(comObjectRefById, applicationProgramRefId));
                        // ToArray makes the merged instance and _deviceInstanceConnectors share
                        // one materialized set, instead of re-running the lazy lookup in
                        // ResolveGroupAddress.
                        GroupAddress[] groupAddresses = (ResolveGroupAddress(comObjectRef)).ToArray();
                        var homeServerComObjectInstance = CreateMergedComObjectInstance(comObjectRefById, lazy, groupAddresses);
                        homeServerDevice.AddComobjectInstanceReference(new[] { homeServerComObjectInstance });
                        _deviceInstanceConnectors.AddRange(groupAddresses);
                    }
                }

                // Adds instances for tree keys that no ComObjectInstanceRef of this device names,
                // each without group addresses.
                homeServerDevice.AddComobjectInstanceReference(CreateComObjectInstanceRefsFromGroupAddressTree(device, applicationProgramRefId, manufacturerApplicationData));
            }
        }

        /// <summary>
        /// Yields one output entry for every key in GroupAddressKeys, including addresses no com
        /// object links to. Central is true if any connected copy is central. Sending is true if
        /// any connected copy with the same full Id is sending. Unused is true when there are no
        /// copies, linked addresses are their distinct union, and ObjectLength comes from the first
        /// copy.
        /// </summary>
        private static IEnumerable<HomeServerProject.GroupAddress> MergeGroupAddressInformation(
            Dictionary<string, List<HomeServerProject.GroupAddress>> connectedGroupAddresses,
            GroupAddressList groupAddresses)
        {
            foreach (var groupAddressKey in groupAddresses.GroupAddressKeys)
            {
                var homeServerGroupAddress = new HomeServerProject.GroupAddress();
                // A key with no connected copies gets an empty list that is not stored in the
                // dictionary, which makes the entry Unused with no links.
                if (!connectedGroupAddresses.TryGetValue(groupAddressKey, out var connectedHomeServerGroupAddresses))
                {
                    connectedHomeServerGroupAddresses = new List<HomeServerProject.GroupAddress>();
                }

                var groupAddress = groupAddresses.GetByIdWithouPrefix(groupAddressKey);
                homeServerGroupAddress.Address = groupAddress.Address;
                homeServerGroupAddress.Id = groupAddress.Id;
                homeServerGroupAddress.Name = groupAddress.Name;
                homeServerGroupAddress.Central = connectedHomeServerGroupAddresses.Any(cg => cg.Central);
                homeServerGroupAddress.Description = groupAddress.Description;
                homeServerGroupAddress.Comment = groupAddress.Comment;
                // Copies under one short key can carry different full Ids, so the Id filter keeps
                // the flag to copies of this exact address.
                homeServerGroupAddress.Sending = connectedHomeServerGroupAddresses
                    .Where(cg => cg.Id == homeServerGroupAddress.Id)?.Any(cg => cg.Sending) ?? false;
                homeServerGroupAddress.Unused = !connectedHomeServerGroupAddresses.Any();
                homeServerGroupAddress.ParentGroupRangeId = groupAddress.ParentGroupRangeId;
                homeServerGroupAddress.LinkedGroupAddresses = connectedHomeServerGroupAddresses.SelectMany(cg => cg.LinkedGroupAddresses).Distinct();
                homeServerGroupAddress.ObjectLength = connectedHomeServerGroupAddresses.FirstOrDefault()?.ObjectLength
                                                      ?? homeServerGroupAddress.ObjectLength;
                yield return homeServerGroupAddress;
            }
        }

        /// <summary>
        /// Ids already handled by a ComObjectInstanceRef are removed from the tree keys. Each
        /// remaining key is turned into "&lt;applicationProgramIdPrefix&gt;_&lt;reference id&gt;",
        /// the same format ResolveComObjectRefId builds.
        /// </summary>
        private static IEnumerable<HomeServerProject.ComObjectInstance> CreateComObjectInstanceRefsFromGroupAddressTree(Parser.DeviceInstance device,
            string applicationProgramIdPrefix, ManufacturerApplicationData manufacturerApplicationData)
        {
            IEnumerable<string> encounteredComObjectRefIdsSoFar =
                device.ComObjectInstanceRefs.Select(coir => coir.RefId.GetId());
            IEnumerable<string> unencounteredShortGroupAddressKeys
                = device
                    .GroupAddressTree
                    .AllGroupAddressInstances
                    .Keys
                    .Except(encounteredComObjectRefIdsSoFar)
                    .Select(comObjectInstanceRefId => new ComObjectInstanceRefId(comObjectInstanceRefId))
                    .Select(refIdObject => refIdObject.GetComObjectReferenceId())
                    .Select(shortGroupAddressKey => applicationProgramIdPrefix + "_" + shortGroupAddressKey);

            // As an iterator, these lookups run only when the returned sequence is enumerated.
            foreach (string comObjectReferenceIds in unencounteredShortGroupAddressKeys)
            {
                ComObjectRef comObjectRef = manufacturerApplicationData.GetComObjectRef(comObjectReferenceIds, applicationProgramIdPrefix);
                var comObject = new Lazy<ComObject>(() => manufacturerApplicationData.GetComObject(comObjectRef, applicationProgramIdPrefix));
                // An empty connector makes the instance's GroupAddresses sequence empty.
                yield return CreateMergedComObjectInstance(comObjectRef, comObject, new GroupAddress[0]);
            }
        }

        private static bool ComObjectInstanceIdActive(IDictionary<string, string> groupAddressTree, Parser.ComObjectInstanceRef comObjectInstanceRef)
        {
            return groupAddressTree.ContainsKey(comObjectInstanceRef.RefId.GetId());
        }

        /// <summary>
        /// Each field takes the ref's value, else the base com object's, else false or 0; Name and
        /// Description can remain null. The ?? chain reads comObject.Value only when the ref's
        /// value is null, so a ref that sets every field never triggers the base lookup here.
        /// </summary>
        private static HomeServerProject.ComObjectInstance CreateMergedComObjectInstance(
            ComObjectRef comObjectRef, Lazy<ComObject> comObject, IEnumerable<GroupAddress> connectedGroupAddresses)
        {
            var homeServerComObjectInstance = new HomeServerProject.ComObjectInstance
            {
                ComFlag = comObjectRef.ComFlag ?? comObject.Value.ComFlag ?? false,
                Description = comObjectRef.Description ?? comObject.Value.Description,
                Name = comObjectRef.Name ?? comObject.Value.Name,
                Number = comObjectRef.Number ?? comObject.Value.Number ?? 0,
                ObjectLength = comObjectRef.ObjectLength ?? comObject.Value.ObjectLength ?? 0,
                ReadFlag = comObjectRef.ReadFlag ?? comObject.Value.ReadFlag ?? false,
                ReadOnInitFlag = comObjectRef.ReadOnInitFlag ?? comObject.Value.ReadOnInitFlag ?? false,
                SizeInBit = comObjectRef.SizeInBit ?? comObject.Value.SizeInBit ?? 0,
                TransmitFlag = comObjectRef.TransmitFlag ?? comObject.Value.TransmitFlag ?? false,
                UpdateFlag = comObjectRef.UpdateFlag ?? comObject.Value.UpdateFlag ?? false,
                WriteFlag = comObjectRef.WriteFlag ?? comObject.Value.WriteFlag ?? false,
                GroupAddresses = CreateHomeServerGroupAddress(connectedGroupAddresses, comObjectRef, comObject)
            };
            return homeServerComObjectInstance;
        }

        /// <summary>
        /// The first address of the connector is treated as the sending one. Each output copy is
        /// marked used and linked to the others, and its ObjectLength is resolved as a string from
        /// the ref or base com object.
        /// </summary>
        private static IEnumerable<HomeServerProject.GroupAddress> CreateHomeServerGroupAddress(IEnumerable<GroupAddress> groupAddresses,
            ComObjectRef comObjectRef, Lazy<ComObject> comObject)
        {
            GroupAddress[] groupAddressArray = groupAddresses.ToArray();
            var sendingGroupAddress = groupAddressArray.FirstOrDefault();
            for (int i = 0; i < groupAddressArray.Length; i++)
            {
                var groupAddress = groupAddressArray[i];
                // At the first address without a parent range the sequence stops: copies already
                // yielded stay, the rest are dropped, and the error flag is set during enumeration
                // rather than during CreateObjecTree.
                if (groupAddress.ParentGroupRangeId == null)
                {
                    Logger.WriteLog("GroupAddress without a parent GroupRange. The project is defect.");
                    Error.LastEncounteredError = ErrorCode.Unexpected;
                    yield break;
                }
                // For connector [A, B, C], A is sending. A links to B and C, B links only to C,
                // and C links only to B, because the sending address is always excluded.
                yield return new HomeServerProject.GroupAddress
                {
                    Address = groupAddress.Address,
                    Id = groupAddress.Id,
                    Name = groupAddress.Name,
                    Central = groupAddress.Central,
                    Description = groupAddress.Description,
                    Comment = groupAddress.Comment,
                    Sending = ReferenceEquals(groupAddress, sendingGroupAddress),
                    Unused = false,
                    ParentGroupRangeId = groupAddress.ParentGroupRangeId,
                    LinkedGroupAddresses = CreateLinkedGroupAddresses(groupAddressArray, groupAddress, sendingGroupAddress),
                    ObjectLength = ResolveObjectLength(comObjectRef, comObject)
                };
            }
        }

        private static IEnumerable<GroupAddress> CreateLinkedGroupAddresses(IEnumerable<GroupAddress> allGroupAddressisInConnector,
            GroupAddress currentGroupAddress, GroupAddress sendingGroupAddress)
        {
            // Except is a set operation, so duplicates among the remaining addresses are also
            // collapsed, using the element type's equality.
            return allGroupAddressisInConnector.Except(new[] { currentGroupAddress, sendingGroupAddress });
        }

        private static string ResolveObjectLength(ComObjectRef comObjectRef, Lazy<ComObject> comObject)
        {
            // Unlike ComObjectInstance.ObjectLength, this yields null rather than 0 when neither
            // the ref nor the base com object sets a length.
            return (comObjectRef.ObjectLength?.ToString() ?? comObject.Value.ObjectLength?.ToString());
        }

        private IEnumerable<GroupAddress> ResolveGroupAddress(Parser.ComObjectInstanceRef comObjectInstanceRef)
        {
            // Deferred: each link id is looked up in the parsed group address list only when the
            // result is enumerated.
            return comObjectInstanceRef.Links.Select(id => _groupAddresses.GetByIdWithouPrefix(id));
        }

        private string ResolveComObjectRefId(Parser.ComObjectInstanceRef comObjectInstance, string applicationId)
        {
            return applicationId + "_" + comObjectInstance.RefId.GetComObjectReferenceId();
        }

        private string GetApplicationProgramRefId(string deviceInstanceHardware2ProgramRefId, string manufacturerId)
        {
            // Returns the application program ref id that prefixes every com object ref id for
            // this device.
            return _manufacturerApplicationData
                .GetManufacturerApplicationData(manufacturerId)
                .GetApplicationRefId(deviceInstanceHardware2ProgramRefId);
        }

        private void CreateOutputDocument()
        {
            // Collects every group address copy produced for every device; enumerating here also
            // runs the deferred com object instance iterators.
            var connectedGroupAddresses = _homeServerProject.Devices.SelectMany(d => d.ComObjectInstanceReferences).SelectMany(coir => coir.GroupAddresses).ToList();
            var connectedGroupAddressList = new Dictionary<string, List<HomeServerProject.GroupAddress>>();
            foreach (var cg in connectedGroupAddresses)
            {
                // The key is the second '_'-separated segment of the Id, so "P_G1" maps to "G1";
                // an Id without '_' throws an IndexOutOfRangeException.
                var shortAddressAsKey = cg.Id.Split('_')[1];
                if (!connectedGroupAddressList.TryGetValue(shortAddressAsKey, out var hsGroup))
                {
                    hsGroup = new List<HomeServerProject.GroupAddress>();
                    connectedGroupAddressList.Add(shortAddressAsKey, hsGroup);
                }
                hsGroup.Add(cg);
            }
            // Deferred: the merge runs while the serializer enumerates it, together with the group
            // ranges.
            var mergedGroupAddressInformation = MergeGroupAddressInformation(connectedGroupAddressList, _groupAddresses);
            var serializedDocument = outputDocumentSerializer.Serialize(_projectInfo, _homeServerProject, _groupAddresses.Ranges, mergedGroupAddressInformation);
            serializedDocument.Save(_hsxmlPath);
        }
    }
}
