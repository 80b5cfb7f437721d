/*
 * Converts an unpacked project into one hsxml document. It reads the installation file 0.xml for
 * group ranges, group addresses and device instances, then reads each manufacturer's Hardware.xml
 * and application program files for product, program and communication-object details.
 * ExecuteConversionKnxprojToHsxml2 runs the steps in a fixed order. The installation pass writes
 * device nodes carrying temporary RefId, ProductRefId and Hardware2ProgramRefId attributes and
 * records every id in the shared lists and maps; the manufacturer pass fills those maps; the patch
 * steps then swap the placeholders for real data. Problems are recorded in _lastEncounteredError,
 * which is written to the result document and returned.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;
using Selsatia.HomeServer.Ets4Xml2Hsxml2.Interfaces;
using Selsatia.HomeServer.Ets4Xml2Hsxml2.Shared;
using Ionic.Zip;

namespace Selsatia.HomeServer.Ets4Xml2Hsxml2.PreSchema20
{
  internal class KnxprojToHsxml2Converter : ExtractorBase, IKnxprojToHsxml2Converter
  {
    /// <summary>
    /// Maps a group address number to the object length of the communication objects associated
    /// with it. It is filled while PatchDevices rebuilds the co nodes, and
    /// UpdateObjectLengthInGroupAddresses copies it onto the ga nodes afterwards.
    /// </summary>
    private readonly Dictionary<ushort, string> _mapOfGroupAddressToObjectLength = new Dictionary<ushort, string>(500);
    /// <summary>
    /// Each distinct ProductRefId met in the installation file, added once in first-seen order and
    /// sorted later by ParseHardwareFiles so ids of one manufacturer sit next to each other.
    /// </summary>
    private readonly List<string> _listOfProductRefIds = new List<string>();
    /// <summary>
    /// Each distinct Hardware2ProgramRefId met in the installation file; it gets the same once-only
    /// registration and later sorting as the product id list.
    /// </summary>
    private readonly List<string> _listOfHardware2ProgramRefIds = new List<string>();
    /// <summary>
    /// Starts with a default(Product) placeholder per id, added while devices are written;
    /// ParseHardwareFiles overwrites each entry with the data from Hardware.xml.
    /// </summary>
    private readonly Dictionary<string, Product> _mapOfProductRefIdsToProductInfo = new Dictionary<string, Product>();
    /// <summary>
    /// Holds a default(Hardware2Program) placeholder per id until ParseHardwareFiles fills it;
    /// PatchHardwareRelatedData reads it through the indexer.
    /// </summary>
    private readonly Dictionary<string, Hardware2Program> _mapOfHw2ProgRefIdsToHw2ProgInfo = new Dictionary<string, Hardware2Program>();
    /// <summary>
    /// Keys are the RefIds of active communication-object instances. Each value is null until
    /// ParseManufacturerFiles replaces it with data from the application program.
    /// </summary>
    private readonly SortedDictionary<string, ComObject> _mapOfComObjectRefIdToComObject = new SortedDictionary<string, ComObject>();
    /// <summary>
    /// Every GroupAddress element of the installation file, in document order. The Sending and
    /// Unused flags on these objects are changed later, while device connectors are resolved.
    /// </summary>
    private readonly List<GroupAddress> _listOfGroupAddresses = new List<GroupAddress>(1000);
    /// <summary>
    /// Distinct RefIds of active communication objects. ParseManufacturerFiles sorts this list in
    /// place so ids of the same application program are processed as one run.
    /// </summary>
    private readonly List<string> _listOfComObjectRefIds = new List<string>();
    private readonly List<GroupRange> _listOfGroupRanges = new List<GroupRange>(1000);
    /// <summary>
    /// An empty value means the extra step that extracts the password-protected project is skipped.
    /// </summary>
    private readonly string _password = string.Empty;
    private readonly Dictionary<string, ManufacturerMasterData> _mapOfManufacturerData = new Dictionary<string, ManufacturerMasterData>();
    /// <summary>
    /// Collects every group address connected to any active communication object. One address
    /// appears again for each further object it is connected to.
    /// </summary>
    private List<GroupAddress> _deviceInstanceConnectors = new List<GroupAddress>();
    /// <summary>
    /// Holds the latest error only: a later failure overwrites an earlier one. Most parsing steps
    /// keep running after they set it.
    /// </summary>
    private ErrorCode _lastEncounteredError;
    private readonly string _hsxmlPath;
    private readonly string _projectId;

    /// <summary>
    /// The password is kept for ExtractPasswordProtectedProject; an empty or null password means
    /// that step does nothing.
    /// </summary>
    internal KnxprojToHsxml2Converter(string projectPath, string hsxmlPath, string resultFile, string projectId, string password, bool extendedLog = false, string tempFolder = null)
      : base(projectPath, resultFile, extendedLog)
    {
      _hsxmlPath = hsxmlPath;
      _projectId = projectId;
      _password = password;
      TempFolder = tempFolder;
    }

    /// <summary>
    /// Delegates with an empty password, so no password-protected extraction is attempted.
    /// </summary>
    internal KnxprojToHsxml2Converter(string projectPath, string hsxmlPath, string resultFile, string projectId, bool extendedLog = false, string tempfolder = null)
      : this(projectPath, hsxmlPath, resultFile, projectId, string.Empty, extendedLog, tempfolder)
    {
    }

    /// <summary>
    /// Runs the whole conversion and returns the recorded error code. When
    /// ValidateResultFileCanBeWritten fails, nothing else runs and the field's current value is
    /// returned.
    /// </summary>
    public ErrorCode ExecuteConversionKnxprojToHsxml2()
    {
      if (ValidateResultFileCanBeWritten())
      {
        ResultDoc = PrepareResultFile();
        try
        {
          CreateTempFolder();
          ExtractProjectContainer();
          ExtractPasswordProtectedProject();
          // Only extraction failures are checked here. Errors recorded by the later steps do not
          // stop the remaining steps; they only reach the result file and the return value.
          if (_lastEncounteredError == ErrorCode.Ok)
          {
            // The installation data is read from 0.xml inside the folder named after the project
            // id.
            var inputFilePath = Path.Combine(Path.Combine(TempFolder, ProjectId), "0.xml");
            // The skeleton document must exist before parsing, because the installation pass
            // appends dev nodes to its devices element.
            var doc = CreateGroupAddressDocument();
            CreateMapOfManufacturerNames();
            Logger.WriteLog("Starting to parse the installation file.");
            // Builds the group range and address lists and the device nodes, and registers every
            // product, hardware-program and com-object ref id that the manufacturer pass then
            // looks up.
            ParseInstallationFileAndAddDeviceInfoToOutputDocument(inputFilePath, doc);
            Logger.WriteLog("Starting to collect information from manufacturer folder.");
            // Must follow the installation pass: it works only on the ids that pass collected.
            ParseManufacturerFiles();
            // Runs after the installation pass has set the Sending and Unused flags on the group
            // addresses, because the ga nodes are created from those flags.
            WriteGroupAddressesToOutput(doc);
            // Needs the com-object, product and hardware-program maps filled by
            // ParseManufacturerFiles. It also fills MapOfGroupAddressToObjectLength, which the
            // next step reads.
            PatchDevices(doc);
            // Must run after WriteGroupAddressesToOutput, because it locates ga nodes by their
            // addr attribute.
            UpdateObjectLengthInGroupAddresses(doc);
            Logger.WriteLog("Conversion finished, persisting the output file.");
            PersistOutputDocument(doc);
          }
        }
        catch (Exception)
        {
          // The code is set so the finally block still writes it to the result file; the exception
          // is then rethrown to the caller.
          _lastEncounteredError = ErrorCode.Unexpected;
          throw;
        }
        finally
        {
          // Runs on success, on recorded errors and on exceptions, so the result file is always
          // saved and the temporary folder removed.
          if (_lastEncounteredError != ErrorCode.Ok)
          {
            Logger.WriteLog("An error has occurred, for more information, see the result file.");
            WriteReturnCodeToNode(ResultDoc.SelectSingleNode("result/returnCode"), _lastEncounteredError, ResultDoc);
          }

          SaveResultFile();
          RemoveTempFolder();
        }

        Logger.WriteLog("Operation finished.");
      }

      return _lastEncounteredError;
    }

    public IDictionary<ushort, string> MapOfGroupAddressToObjectLength
    {
      get { return _mapOfGroupAddressToObjectLength; }
    }

    /// <summary>
    /// Adds an errorText attribute and overwrites the errorCode attribute. The node must already
    /// carry an errorCode attribute, or the indexer returns null and setting its Value fails.
    /// </summary>
    public static void WriteReturnCodeToNode(XmlNode returnCodeNode, ErrorCode errorCode, XmlDocument resultdoc)
    {
      var attribute = resultdoc.CreateAttribute("errorText");
      attribute.Value = GetTextForErrorCode(errorCode);
      returnCodeNode.Attributes.Append(attribute);

      returnCodeNode.Attributes["errorCode"].Value = ErrorCodeConverter.GetNumberForErrorCode(errorCode).ToString();
    }

    /// <summary>
    /// For each address collected in PatchDevices, sets objectlength and sizeinbit on its ga node,
    /// creating either attribute when it is missing. Each address in the map is expected to have a
    /// ga node written earlier; the XPath takes the first match anywhere under group-addresses.
    /// </summary>
    private void UpdateObjectLengthInGroupAddresses(XmlDocument doc)
    {
      foreach (var addressWithObjectLength in MapOfGroupAddressToObjectLength)
      {
        var gaNode = doc.SelectSingleNode(string.Format("project/group-addresses//ga[@addr='{0}']", addressWithObjectLength.Key));
        if (gaNode.Attributes["objectlength"] == null)
        {
          var attribute = doc.CreateAttribute("objectlength");
          gaNode.Attributes.Append(attribute);
        }

        gaNode.Attributes["objectlength"].Value = addressWithObjectLength.Value;

        if (gaNode.Attributes["sizeinbit"] == null)
        {
          var attribute = doc.CreateAttribute("sizeinbit");
          gaNode.Attributes.Append(attribute);
        }

        // sizeinbit is derived from the object length string, not from the co node's own
        // sizeinbit.
        gaNode.Attributes["sizeinbit"].Value = ConvertValue.ObjectTypeToSizeInBit(addressWithObjectLength.Value).ToString();
      }
    }

    public IEnumerable<GroupRange> ListOfGroupRanges
    {
      get { return _listOfGroupRanges; }
    }

    public IEnumerable<string> ListOfProductRefIds
    {
      get { return _listOfProductRefIds; }
    }

    public IEnumerable<string> ListOfHardware2ProgramRefIds
    {
      get { return _listOfHardware2ProgramRefIds; }
    }

    public IDictionary<string, Product> MapOfProductRefIdsToProductInfo
    {
      get { return _mapOfProductRefIdsToProductInfo; }
    }

    public IDictionary<string, Hardware2Program> MapOfHw2ProgRefIdsToHw2ProgInfo
    {
      get { return _mapOfHw2ProgRefIdsToHw2ProgInfo; }
    }

    public IDictionary<string, ComObject> MapOfComObjectRefIdToComObject
    {
      get { return _mapOfComObjectRefIdToComObject; }
    }

    public IEnumerable<string> ListOfComObjectRefIds
    {
      get { return _listOfComObjectRefIds; }
    }

    public IEnumerable<GroupAddress> ListOfGroupAddresses
    {
      get { return _listOfGroupAddresses; }
    }

    internal string HsxmlPath
    {
      get { return _hsxmlPath; }
    }

    internal string ProjectId
    {
      get { return _projectId; }
    }

    internal string Password
    {
      get { return _password; }
    }

    public IDictionary<string, ManufacturerMasterData> MapOfManufacturerData
    {
      get { return _mapOfManufacturerData; }
    }

    public IEnumerable<GroupAddress> DeviceInstanceConnectors
    {
      get { return _deviceInstanceConnectors; }
    }

    /// <summary>
    /// Loads cyteza_master.xml from the temporary folder and stores, for each child of the
    /// Manufacturers element, its numeric CytezaManufacturerId and Name, keyed by the Id attribute.
    /// </summary>
    private void CreateMapOfManufacturerNames()
    {
      var masterDataFile = new XmlDocument();
      var pathToMasterDataFile = Path.Combine(TempFolder, "cyteza_master.xml");
      masterDataFile.Load(pathToMasterDataFile);
      var namespaceManager = new XmlNamespaceManager(masterDataFile.NameTable);
      // The document's namespace is bound to the prefix cyteza because an XPath step without a
      // prefix matches only elements with no namespace.
      namespaceManager.AddNamespace("cyteza", GetNamespaceFromDocument(masterDataFile));
      var node = masterDataFile.SelectSingleNode("cyteza:CYTEZA/cyteza:MasterData/cyteza:Manufacturers", namespaceManager);
      foreach (XmlNode manufacturer in node.ChildNodes)
      {
        var manufacturerRefId = manufacturer.Attributes["Id"].Value;
        // Convert.ToUInt16 throws when the value is not numeric or is above 65535; a repeated Id
        // makes Dictionary.Add throw.
        var cytezaManuId = Convert.ToUInt16(manufacturer.Attributes["CytezaManufacturerId"].Value);
        var manufacturerName = manufacturer.Attributes["Name"].Value;
        MapOfManufacturerData.Add(manufacturerRefId, new ManufacturerMasterData(cytezaManuId, manufacturerName));
      }
    }

    /// <summary>
    /// Unpacks &lt;projectId&gt;.zip from the temporary folder into a folder named after the
    /// project id, using the given password. It does nothing when no password is set or that folder
    /// already exists.
    /// </summary>
    private void ExtractPasswordProtectedProject()
    {
      if (!string.IsNullOrEmpty(_password))
      {
        try
        {
          var projectPath = Path.Combine(TempFolder, _projectId);
          if (!Directory.Exists(projectPath))
          {
            using (var archive = new ZipFile(Path.Combine(TempFolder, _projectId + ".zip")))
            {
              archive.Password = _password;
              // Existing files in the target folder are overwritten without a prompt.
              archive.ExtractAll(projectPath, ExtractExistingFileAction.OverwriteSilently);
            }
          }
        }
        catch (FileNotFoundException)
        {
          Logger.WriteLog("The specified project does not exist.");
          _lastEncounteredError = ErrorCode.ProjectWithSpecifiedIdNotExist;
        }
        catch (BadPasswordException)
        {
          Logger.WriteLog("The specified password is incorrect.");
          _lastEncounteredError = ErrorCode.PasswordIncorrect;
        }
      }
    }

    /// <summary>
    /// Replaces every placeholder co node with a full co node built from the manufacturer data,
    /// then swaps the temporary product and hardware-program attributes of each device for real
    /// values.
    /// </summary>
    private void PatchDevices(XmlDocument doc)
    {
      foreach (string id in ListOfComObjectRefIds)
      {
        XmlNodeList comObjectReferenceNodes =
          doc.SelectNodes(string.Format("project/devices/dev/communication-objects/co[@RefId='{0}']", id));
        if (comObjectReferenceNodes != null && comObjectReferenceNodes.Count > 0)
        {
          // One template node is built per ref id and cloned for each device that uses it, so the
          // ComObject is turned into XML only once.
          XmlNode comObjectNode = InitializeCoNodeFromComObject(doc, MapOfComObjectRefIdToComObject[id]);
          foreach (XmlNode refenceObject in comObjectReferenceNodes)
          {
            var child = comObjectNode.Clone();
            // The clone goes at the end of the parent and the placeholder is removed. Ids are
            // handled in sorted order, so each device's co nodes end up ordered by ref id, not by
            // installation order.
            refenceObject.ParentNode.AppendChild(child);

            if (refenceObject.HasChildNodes)
            {
              // AppendChild moves the placeholder's first child, its associations element, into
              // the clone. A placeholder has a child only when the object has at least one
              // connector.
              child.AppendChild(refenceObject.ChildNodes[0]);

              // Reads objectlength from the clone, which got it from the ComObject, together with
              // the assoc addresses just moved in.
              AddGroupAddressesToObjectLengthMap(child);
            }

            refenceObject.ParentNode.RemoveChild(refenceObject);
          }
        }
      }

      foreach (XmlNode deviceNode in doc.SelectNodes("project/devices/dev"))
      {
        PatchProductRelatedData(deviceNode);
        PatchHardwareRelatedData(deviceNode);
      }
    }

    /// <summary>
    /// Adds manufacturer name and id to the device. The application program name, device type and
    /// version are added only when the hardware program references an application program. The
    /// temporary Hardware2ProgramRefId attribute is then removed.
    /// </summary>
    private void PatchHardwareRelatedData(XmlNode deviceNode)
    {
      var refId = deviceNode.Attributes["Hardware2ProgramRefId"].Value;
      // A ref id without an entry makes the indexer throw KeyNotFoundException. Every id seen in
      // the installation file received a placeholder there.
      var hardware2ProgramData = MapOfHw2ProgRefIdsToHw2ProgInfo[refId];
      var manu = deviceNode.OwnerDocument.CreateAttribute("manufacturer");
      manu.Value = hardware2ProgramData.ManufacturerName;

      var manuId = deviceNode.OwnerDocument.CreateAttribute("manufacturer-id");
      manuId.Value = hardware2ProgramData.ManufacturerCytezaId.ToString();

      var appversion = deviceNode.OwnerDocument.CreateAttribute("appprg-version");
      appversion.Value = hardware2ProgramData.AppPrgVersion.ToString();

      var devtype = deviceNode.OwnerDocument.CreateAttribute("appprg-devtype");
      devtype.Value = hardware2ProgramData.AppPrgDeviceType.ToString();

      var appname = deviceNode.OwnerDocument.CreateAttribute("appprg-name");
      appname.Value = hardware2ProgramData.AppPrgName;

      deviceNode.Attributes.Append(manu);
      deviceNode.Attributes.Append(manuId);
      if (hardware2ProgramData.HasProgram)
      {
        deviceNode.Attributes.Append(appname);
        deviceNode.Attributes.Append(devtype);
        deviceNode.Attributes.Append(appversion);
      }

      var node = deviceNode.Attributes["Hardware2ProgramRefId"];
      deviceNode.Attributes.Remove(node);
    }

    /// <summary>
    /// Adds the product's order number and removes the temporary ProductRefId attribute. An empty
    /// device name is replaced with the product's Text. The name attribute always exists because
    /// WriteDeviceInfoToOutputDoc appends it even when the source has no Name.
    /// </summary>
    private void PatchProductRelatedData(XmlNode deviceNode)
    {
      var productRefId = deviceNode.Attributes["ProductRefId"].Value;

      var product = MapOfProductRefIdsToProductInfo[productRefId];

      if (string.IsNullOrEmpty(deviceNode.Attributes["name"].Value))
      {
        deviceNode.Attributes["name"].Value = product.Name;
      }

      var attribute = deviceNode.OwnerDocument.CreateAttribute("ordernumber");
      attribute.Value = product.OrderNumber;

      deviceNode.Attributes.Append(attribute);

      var node = deviceNode.Attributes["ProductRefId"];
      deviceNode.Attributes.Remove(node);
    }

    /// <summary>
    /// Builds an unattached co element. nr and sizeinbit are always written. Each flag is written
    /// as "true" only when it is set and true, and description, objectlength and name only when
    /// they are not null; a false or unset flag is left out instead of written as false.
    /// </summary>
    private static XmlNode InitializeCoNodeFromComObject(XmlDocument doc, ComObject comObject)
    {
      XmlNode newNode = doc.CreateNode(XmlNodeType.Element, "co", string.Empty);
      if (newNode.Attributes == null) throw new XmlException("No attributes collection beneath XmlNode");

      var numAttribute = doc.CreateAttribute("nr");
      numAttribute.Value = comObject.Number.ToString();
      newNode.Attributes.Append(numAttribute);

      var descAttribute = doc.CreateAttribute("description");
      if (comObject.Description != null)
      {
        descAttribute.Value = comObject.Description;
        newNode.Attributes.Append(descAttribute);
      }

      var writeflagAttribute = doc.CreateAttribute("write-flag");
      if (comObject.WriteFlag != null && (bool)comObject.WriteFlag)
      {
        writeflagAttribute.Value = XmlConvert.ToString(true);
        newNode.Attributes.Append(writeflagAttribute);
      }

      var updateflagAttribute = doc.CreateAttribute("update-flag");
      if (comObject.UpdateFlag != null && (bool)comObject.UpdateFlag)
      {
        updateflagAttribute.Value = XmlConvert.ToString(true);
        newNode.Attributes.Append(updateflagAttribute);
      }

      var sizeAttribute = doc.CreateAttribute("sizeinbit");
      sizeAttribute.Value = comObject.SizeInBit.ToString();
      newNode.Attributes.Append(sizeAttribute);

      var readOnInitAttribute = doc.CreateAttribute("readoninit-flag");
      if (comObject.ReadOnInitFlag != null && (bool)comObject.ReadOnInitFlag)
      {
        readOnInitAttribute.Value = XmlConvert.ToString(true);
        newNode.Attributes.Append(readOnInitAttribute);
      }

      var readFlagAttribute = doc.CreateAttribute("read-flag");
      if (comObject.ReadFlag != null && (bool)comObject.ReadFlag)
      {
        readFlagAttribute.Value = XmlConvert.ToString(true);
        newNode.Attributes.Append(readFlagAttribute);
      }

      var objectLengthAttribute = doc.CreateAttribute("objectlength");
      if (comObject.ObjectLength != null)
      {
        objectLengthAttribute.Value = comObject.ObjectLength.ToString();
        newNode.Attributes.Append(objectLengthAttribute);
      }

      var nameAttribute = doc.CreateAttribute("name");
      if (comObject.Name != null)
      {
        nameAttribute.Value = comObject.Name;
        newNode.Attributes.Append(nameAttribute);
      }

      var comflagAttribute = doc.CreateAttribute("com-flag");
      if (comObject.ComFlag != null && (bool)comObject.ComFlag)
      {
        comflagAttribute.Value = XmlConvert.ToString(true);
        newNode.Attributes.Append(comflagAttribute);
      }

      var transmitFlagAttribute = doc.CreateAttribute("transmit-flag");
      if (comObject.TransmitFlag != null && (bool)comObject.TransmitFlag)
      {
        transmitFlagAttribute.Value = XmlConvert.ToString(true);
        newNode.Attributes.Append(transmitFlagAttribute);
      }

      return newNode;
    }

    /// <summary>
    /// Records, for each assoc address under the given co node, the co's objectlength, using an
    /// empty string when the attribute is absent. The first length seen for an address is kept. A
    /// different length seen later is logged and marks the conversion Unexpected, but does not
    /// replace the stored value. For example, if address 2049 is first stored with length A, a
    /// later object with length B leaves A in place and sets the error.
    /// </summary>
    private void AddGroupAddressesToObjectLengthMap(XmlNode node)
    {
      var obejctlength = string.Empty;
      if (node.Attributes["objectlength"] != null)
      {
        obejctlength = node.Attributes["objectlength"].Value;
      }

      const string xpath = "./associations/assoc";
      var associationNodes = node.SelectNodes(xpath);
      if (associationNodes != null)
        foreach (XmlNode assoc in associationNodes)
        {
          // XmlConvert.ToUInt16 throws on values outside 0 to 65535.
          ushort addr = XmlConvert.ToUInt16(assoc.Attributes["addr"].Value);
          if (MapOfGroupAddressToObjectLength.ContainsKey(addr))
          {
            if (MapOfGroupAddressToObjectLength[addr] != obejctlength)
            {
              Logger.WriteLog("GroupAddress is connected to ComObjects with differing Size. This is not allowed.");
              _lastEncounteredError = ErrorCode.Unexpected;
            }
          }
          else
            MapOfGroupAddressToObjectLength.Add(addr, obejctlength);
        }
    }

    /// <summary>
    /// Fills the product and hardware-program maps first, then resolves every active com-object ref
    /// id against its application program document.
    /// </summary>
    private void ParseManufacturerFiles()
    {
      ParseHardwareFiles();

      XmlDocument applicationProgDoc = null;
      string oldApplProgId = string.Empty;
      // Sorting puts ids of the same application program next to each other, so the loop below
      // loads each program document once per run of equal program ids.
      _listOfComObjectRefIds.Sort();

      foreach (string comObjectRefId in ListOfComObjectRefIds)
      {
        var currentApplProgId = GetApplicatioinProgramIdFromComObjectId(comObjectRefId);
        // oldApplProgId starts empty, so the first id always loads a document.
        if (oldApplProgId != currentApplProgId)
        {
          applicationProgDoc = LoadApplicationProgramDocument(currentApplProgId);
          oldApplProgId = currentApplProgId;
        }

        // LoadApplicationProgramDocument returns null when the file is missing. Each id of that
        // program is then logged, marks the conversion Unexpected, and keeps its null map entry.
        if (applicationProgDoc != null)
          MapOfComObjectRefIdToComObject[comObjectRefId] = FillComObjectWithData(applicationProgDoc, comObjectRefId);
        else
        {
          Logger.WriteLog("The ApplicationProgram cannot be found. The project is defect.");
          _lastEncounteredError = ErrorCode.Unexpected;
        }
      }
    }

    /// <summary>
    /// Groups the sorted product and hardware-program ids by manufacturer, loads each
    /// manufacturer's Hardware.xml once, and fills both maps from it.
    /// </summary>
    private void ParseHardwareFiles()
    {
      // Sorting makes each manufacturer prefix form a single run, which the grouping methods rely
      // on. A prefix that came back in a later run would make their Dictionary.Add throw.
      _listOfProductRefIds.Sort();
      _listOfHardware2ProgramRefIds.Sort();
      var dictHardware2ProgToManufacturer = CreateDictionaryOfHw2ProgToManufacturer(ListOfHardware2ProgramRefIds);
      var dictProductToManufacturer = CreateDictionaryOfProductToManufacturer(ListOfProductRefIds);

      // Only the numbers of manufacturer groups are compared. On a mismatch the maps keep their
      // placeholders and the method returns early.
      if (dictProductToManufacturer.Keys.Count != dictHardware2ProgToManufacturer.Keys.Count)
      {
        Logger.WriteLog("At least one device has Product and Hardware2Program differing manufacturers. This is not allowed. The project is defect.");
        _lastEncounteredError = ErrorCode.Unexpected;
        return;
      }

      foreach (var keyValuePair in dictProductToManufacturer)
      {
        var manufacturerHardwareDoc = LoadHardwareDocument(keyValuePair.Key);
        List<string> productRefIds = keyValuePair.Value;
        if (productRefIds != null)
          foreach (string productRefId in productRefIds)
          {
            MapOfProductRefIdsToProductInfo[productRefId] = FillProductInfoWithData(manufacturerHardwareDoc, productRefId);
          }

        // The indexer expects each product manufacturer to also appear among the hardware-program
        // groups; a missing key throws KeyNotFoundException.
        var hw2ProgRefIds = dictHardware2ProgToManufacturer[keyValuePair.Key];
        if (hw2ProgRefIds != null)
          foreach (var hw2ProgRefId in hw2ProgRefIds)
          {
            MapOfHw2ProgRefIdsToHw2ProgInfo[hw2ProgRefId] = FillHardware2ProgramWithData(manufacturerHardwareDoc, hw2ProgRefId, keyValuePair.Key);
          }
      }
    }

    /// <summary>
    /// Combines the manufacturer's master data with the application program referenced by the
    /// Hardware2Program element. When there is no ApplicationProgramRef, the name stays empty,
    /// version and device type stay 0, and hasAppPrg stays false.
    /// </summary>
    private Hardware2Program FillHardware2ProgramWithData(XmlDocument currentHardwareDocument, string hardware2ProgramRefId, string manufacturerRefId)
    {
      var manufacturerData = MapOfManufacturerData[manufacturerRefId];
      var manuId = manufacturerData.CytezaManufacturerId;
      var manuName = manufacturerData.Name;

      var xpathHardware2Program = string.Format("cyteza:CYTEZA/cyteza:ManufacturerData/cyteza:Manufacturer/cyteza:Hardware/cyteza:Hardware/cyteza:Hardware2Programs/cyteza:Hardware2Program[@Id='{0}']",
        hardware2ProgramRefId);

      var nsmanager = new XmlNamespaceManager(currentHardwareDocument.NameTable);
      nsmanager.AddNamespace("cyteza", GetNamespaceFromDocument(currentHardwareDocument));

      // The Hardware2Program node must exist, or the chained SelectSingleNode call fails on null.
      var aProgRefId = currentHardwareDocument.SelectSingleNode(xpathHardware2Program, nsmanager).SelectSingleNode("./cyteza:ApplicationProgramRef", nsmanager);
      var appPrgName = string.Empty;
      var appPrgVersion = ushort.MinValue;
      var appPrgDevType = ushort.MinValue;
      var hasAppPrg = false;

      if (aProgRefId != null)
      {
        hasAppPrg = true;
        // The program file is named after the ref's RefId and is read from the manufacturer's
        // folder inside the temporary folder.
        var programFileName = string.Format("{0}.xml", aProgRefId.Attributes["RefId"].Value);
        var appPrgDoc = new XmlDocument();
        
        var aProgPath = CombineWithinTempFolder(manufacturerRefId, programFileName);
        appPrgDoc.Load(aProgPath);

        const string xpath =
          "cyteza:CYTEZA/cyteza:ManufacturerData/cyteza:Manufacturer/cyteza:ApplicationPrograms/cyteza:ApplicationProgram";
        // The namespace manager built for the hardware document is reused here; XPath matches
        // namespaces by URI string, so this works when both files use the same namespace.
        var applicationProgram = appPrgDoc.SelectSingleNode(xpath, nsmanager);

        appPrgName = applicationProgram.Attributes["Name"].Value;
        // ApplicationVersion and ApplicationNumber must be unsigned 16-bit values, or XmlConvert
        // throws.
        appPrgVersion = XmlConvert.ToUInt16(applicationProgram.Attributes["ApplicationVersion"].Value);
        appPrgDevType = XmlConvert.ToUInt16(applicationProgram.Attributes["ApplicationNumber"].Value);
      }

      return new Hardware2Program(manuId, manuName, appPrgVersion, appPrgName, appPrgDevType, hasAppPrg);
    }

    /// <summary>
    /// Splits the sorted hardware-program id list into runs with the same six-character
    /// manufacturer prefix and maps each prefix to its run. For example, ids starting with M-0001,
    /// M-0001 and M-0002 give two entries, holding two ids and one id.
    /// </summary>
    private Dictionary<string, List<string>> CreateDictionaryOfHw2ProgToManufacturer(IEnumerable<string> listOfHardware2ProgramRefIds)
    {
      var dict = new Dictionary<string, List<string>>();
      var oldvalue = string.Empty;
      List<string> tempList = new List<string>();
      foreach (var hardware2ProgramRefId in ListOfHardware2ProgramRefIds)
      {
        var currentvalue = GetManufacturerRefIdFromHardware2Program(hardware2ProgramRefId);
        if (oldvalue != currentvalue)
        {
          // Skipped on the first id, while no prefix has been seen yet; after that, each change of
          // prefix stores the finished run and starts a new list.
          if (!string.IsNullOrEmpty(oldvalue))
          {
            dict.Add(oldvalue, tempList);
            tempList = new List<string>();
          }

          oldvalue = currentvalue;
          tempList.Add(hardware2ProgramRefId);
        }
        else
          tempList.Add(hardware2ProgramRefId);
      }

      // Stores the last run, which the loop never closes itself.
      if (tempList.Count != 0 && !string.IsNullOrEmpty(oldvalue))
        dict.Add(oldvalue, tempList);

      return dict;
    }

    /// <summary>
    /// Same run-grouping as for hardware programs, applied to the sorted product id list.
    /// </summary>
    private Dictionary<string, List<string>> CreateDictionaryOfProductToManufacturer(IEnumerable<string> listOfProductRefIds)
    {
      var dict = new Dictionary<string, List<string>>();
      var oldvalue = string.Empty;
      List<string> tempList = new List<string>();
      foreach (var productRefId in ListOfProductRefIds)
      {
        var currentvalue = GetManufacturerRefIdFromProductRefId(productRefId);
        if (oldvalue != currentvalue)
        {
          if (!string.IsNullOrEmpty(oldvalue))
          {
            dict.Add(oldvalue, tempList);
            tempList = new List<string>();
          }

          oldvalue = currentvalue;
          tempList.Add(productRefId);
        }
        else
          tempList.Add(productRefId);
      }

      if (tempList.Count != 0 && !string.IsNullOrEmpty(oldvalue))
        dict.Add(oldvalue, tempList);
      return dict;
    }

    /// <summary>
    /// Takes the first six characters of the ref id in upper case as the manufacturer id. Ids
    /// shorter than six characters make Substring throw.
    /// </summary>
    private static string GetManufacturerRefIdFromHardware2Program(string refId)
    {
      return refId.Substring(0, 6).ToUpper();
    }

    /// <summary>
    /// Looks up the Product element with the given Id in the hardware document. A missing element
    /// or attribute yields empty order number and name instead of failing.
    /// </summary>
    private Product FillProductInfoWithData(XmlDocument hardwareDoc, string productRefId)
    {
      var nsmanager = new XmlNamespaceManager(hardwareDoc.NameTable);
      nsmanager.AddNamespace("cyteza", GetNamespaceFromDocument(hardwareDoc));

      var xpath = string.Format("cyteza:CYTEZA/cyteza:ManufacturerData/cyteza:Manufacturer/cyteza:Hardware/cyteza:Hardware/cyteza:Products/cyteza:Product[@Id='{0}']",
        productRefId);

      var productNode = hardwareDoc.SelectSingleNode(xpath, nsmanager);
      string orderNumber = "", name = "";
      if (productNode != null)
      {
        if (productNode.Attributes["OrderNumber"] != null)
          orderNumber = productNode.Attributes["OrderNumber"].Value;
        if (productNode.Attributes["Text"] != null)
          name = productNode.Attributes["Text"].Value;
      }

      return new Product(orderNumber, name);
    }

    /// <summary>
    /// Loads Hardware.xml from the manufacturer's folder; a missing file makes XmlDocument.Load
    /// throw.
    /// </summary>
    private XmlDocument LoadHardwareDocument(string manufacturerRefId)
    {
      var fileName = string.Format("Hardware.xml");

      var pathToHw = CombineWithinTempFolder(manufacturerRefId, fileName);
      var doc = new XmlDocument();
      doc.Load(pathToHw);
      return doc;
    }

    /// <summary>
    /// Joins the temporary folder, a subfolder and a file name, and throws InvalidDataException
    /// when the resolved full path lies outside the temporary folder. The base path gets a trailing
    /// separator so a sibling such as "temp2" does not pass a prefix test for "temp". With an empty
    /// TempFolder the base is the current directory. The unresolved combined path is returned.
    /// </summary>
    private string CombineWithinTempFolder(string directory, string fileName)
    {
      var combinedPath = Path.Combine(Path.Combine(TempFolder, directory), fileName);
      var baseFolder = Path.GetFullPath(string.IsNullOrEmpty(TempFolder) ? "." : TempFolder);
      if (!baseFolder.EndsWith(Path.DirectorySeparatorChar.ToString()))
        baseFolder += Path.DirectorySeparatorChar;
      var fullPath = Path.GetFullPath(combinedPath);
      if (!fullPath.StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase))
        throw new InvalidDataException("The project references a file outside of the extracted project folder.");
      return combinedPath;
    }

    private static string GetManufacturerRefIdFromProductRefId(string productRefId)
    {
      return productRefId.Substring(0, 6).ToUpper();
    }

    /// <summary>
    /// Resolves a com-object ref in two steps: the ComObjectRef with this Id names, in its RefId, a
    /// ComObject in the ComObjectTable. The base values are applied first and the ref's attributes
    /// override them, so the order of the two calls matters.
    /// </summary>
    private ComObject FillComObjectWithData(XmlDocument progDoc, string comObjectRefId)
    {
      var nsmanager = new XmlNamespaceManager(progDoc.NameTable);
      nsmanager.AddNamespace("cyteza", GetNamespaceFromDocument(progDoc));

      var xpath = string.Format("cyteza:CYTEZA/cyteza:ManufacturerData/cyteza:Manufacturer/cyteza:ApplicationPrograms/cyteza:ApplicationProgram/cyteza:Static/cyteza:ComObjectRefs/cyteza:ComObjectRef[@Id='{0}']",
        comObjectRefId);

      var comObjectRefNode = progDoc.SelectSingleNode(xpath, nsmanager);

      var refIdInComObjectTable = comObjectRefNode.Attributes["RefId"].Value;

      XmlNode comObjectNode = progDoc.SelectSingleNode(
        string.Format("cyteza:CYTEZA/cyteza:ManufacturerData/cyteza:Manufacturer/cyteza:ApplicationPrograms/cyteza:ApplicationProgram/cyteza:Static/cyteza:ComObjectTable/cyteza:ComObject[@Id='{0}']", refIdInComObjectTable), nsmanager);

      var comObject = new ComObject();

      InitializeComObjectFromBase(comObjectNode, comObject);

      PatchComObjectWithRefValues(comObjectRefNode, ref comObject);

      return comObject;
    }

    /// <summary>
    /// Overrides only the values whose attributes exist on the ref node; values it does not mention
    /// keep what the base ComObject set.
    /// </summary>
    public static void PatchComObjectWithRefValues(XmlNode comObjectRefNode, ref ComObject comObject)
    {
      if (comObjectRefNode.Attributes["Name"] != null)
      {
        comObject.Name = comObjectRefNode.Attributes["Name"].Value;
      }

      if (comObjectRefNode.Attributes["Number"] != null)
        comObject.Number = XmlConvert.ToUInt64(comObjectRefNode.Attributes["Number"].Value);

      if (comObjectRefNode.Attributes["Text"] != null)
        comObject.Description = comObjectRefNode.Attributes["Text"].Value;

      if (comObjectRefNode.Attributes["ObjectSize"] != null)
      {
        // One ObjectSize string sets both the size in bits and the object length, so the two
        // always come from the same source value.
        comObject.SizeInBit = ConvertValue.ObjectSizeToSizeInBit(comObjectRefNode.Attributes["ObjectSize"].Value);
        comObject.ObjectLength = ConvertValue.ObjectSizeToObjectType(comObjectRefNode.Attributes["ObjectSize"].Value);
      }

      if (comObjectRefNode.Attributes["ReadFlag"] != null)
        comObject.ReadFlag = ConvertValue.EnabledDisabledToBool(comObjectRefNode.Attributes["ReadFlag"].Value);
      if (comObjectRefNode.Attributes["CommunicationFlag"] != null)
        comObject.ComFlag = ConvertValue.EnabledDisabledToBool(comObjectRefNode.Attributes["CommunicationFlag"]
          .Value);
      if (comObjectRefNode.Attributes["TransmitFlag"] != null)
        comObject.TransmitFlag =
          ConvertValue.EnabledDisabledToBool(comObjectRefNode.Attributes["TransmitFlag"].Value);
      if (comObjectRefNode.Attributes["UpdateFlag"] != null)
        comObject.UpdateFlag = ConvertValue.EnabledDisabledToBool(comObjectRefNode.Attributes["UpdateFlag"].Value);
      if (comObjectRefNode.Attributes["ReadOnInitFlag"] != null)
        comObject.ReadOnInitFlag =
          ConvertValue.EnabledDisabledToBool(comObjectRefNode.Attributes["ReadOnInitFlag"].Value);
      if (comObjectRefNode.Attributes["WriteFlag"] != null)
        comObject.WriteFlag = ConvertValue.EnabledDisabledToBool(comObjectRefNode.Attributes["WriteFlag"].Value);
    }

    /// <summary>
    /// Copies the same attribute set as PatchComObjectWithRefValues from a ComObject table entry.
    /// Attributes that are absent leave the object's defaults in place.
    /// </summary>
    public static void InitializeComObjectFromBase(XmlNode node, ComObject comObject)
    {
      if (node.Attributes["Name"] != null)
      {
        comObject.Name = node.Attributes["Name"].Value;
      }

      if (node.Attributes["Number"] != null)
        comObject.Number = XmlConvert.ToUInt64(node.Attributes["Number"].Value);

      if (node.Attributes["Text"] != null)
        comObject.Description = node.Attributes["Text"].Value;

      if (node.Attributes["ObjectSize"] != null)
      {
        comObject.SizeInBit = ConvertValue.ObjectSizeToSizeInBit(node.Attributes["ObjectSize"].Value);
        comObject.ObjectLength = ConvertValue.ObjectSizeToObjectType(node.Attributes["ObjectSize"].Value);
      }

      if (node.Attributes["ReadFlag"] != null)
        comObject.ReadFlag = ConvertValue.EnabledDisabledToBool(node.Attributes["ReadFlag"].Value);
      if (node.Attributes["CommunicationFlag"] != null)
        comObject.ComFlag = ConvertValue.EnabledDisabledToBool(node.Attributes["CommunicationFlag"].Value);
      if (node.Attributes["TransmitFlag"] != null)
        comObject.TransmitFlag = ConvertValue.EnabledDisabledToBool(node.Attributes["TransmitFlag"].Value);
      if (node.Attributes["UpdateFlag"] != null)
        comObject.UpdateFlag = ConvertValue.EnabledDisabledToBool(node.Attributes["UpdateFlag"].Value);
      if (node.Attributes["ReadOnInitFlag"] != null)
        comObject.ReadOnInitFlag = ConvertValue.EnabledDisabledToBool(node.Attributes["ReadOnInitFlag"].Value);
      if (node.Attributes["WriteFlag"] != null)
        comObject.WriteFlag = ConvertValue.EnabledDisabledToBool(node.Attributes["WriteFlag"].Value);
    }

    /// <summary>
    /// Reads &lt;programId&gt;.xml from the folder named by the id's first six characters. For
    /// example, "M-0001_A-0002-03-0A0B" is read from folder "M-0001". Returns null instead of
    /// throwing when the file does not exist.
    /// </summary>
    private XmlDocument LoadApplicationProgramDocument(string applicationProgramId)
    {
      var directory = applicationProgramId.Substring(0, 6);
      var programFileName = string.Format("{0}.xml", applicationProgramId);

      var progPath = Path.Combine(Path.Combine(TempFolder, directory), programFileName);
      var applProgDoc = new XmlDocument();

      if (!File.Exists(progPath))
        return null;

      applProgDoc.Load(progPath);
      return applProgDoc;
    }

    /// <summary>
    /// Returns the programid group of SRegExApplicationProgram's first match in the com-object ref
    /// id.
    /// </summary>
    private static string GetApplicatioinProgramIdFromComObjectId(string comObjectId)
    {
      return SRegExApplicationProgram.Match(comObjectId).Groups["programid"].Value;
    }

    private void PersistOutputDocument(XmlDocument outputDoc)
    {
      outputDoc.Save(HsxmlPath);
    }

    /// <summary>
    /// Creates the output skeleton: a project root with name and ga-structure attributes and empty
    /// devices and group-addresses children. Later steps find those children by tag name or XPath.
    /// </summary>
    private XmlDocument CreateGroupAddressDocument()
    {
      XmlDocument doc = CreateXmlDocumentWithRootElement("project");

      ProjectInfo projectInfo;
      ProjectInfoCollector.CollectProjectInfo(Path.Combine(TempFolder, ProjectId), out projectInfo, false);

      XmlNode projectNode = doc.GetElementsByTagName("project")[0];

      var nameAttribute = doc.CreateAttribute("name");
      nameAttribute.Value = projectInfo.Name;

      var gaStructureAttribute = doc.CreateAttribute("ga-structure");

      switch (projectInfo.GaStructure)
      {
        case GroupAddressStructure.TwoLevelStructure:
          gaStructureAttribute.Value = "two-level";
          break;
        case GroupAddressStructure.ThreeLevelStructure:
          gaStructureAttribute.Value = "three-level";
          break;
        case GroupAddressStructure.FreeStructure:
          gaStructureAttribute.Value = "free";
          break;
        // Any structure value not listed above is written as "free", the same as FreeStructure.
        default:
          gaStructureAttribute.Value = "free";
          break;
      }

      projectNode.Attributes.Append(nameAttribute);
      projectNode.Attributes.Append(gaStructureAttribute);

      XmlNode devicesNode = doc.CreateNode(XmlNodeType.Element, "devices", string.Empty);
      projectNode.AppendChild(devicesNode);

      XmlNode groupAddressesNode = doc.CreateNode(XmlNodeType.Element, "group-addresses", string.Empty);
      projectNode.AppendChild(groupAddressesNode);

      return doc;
    }

    /// <summary>
    /// Nests range nodes under the group-addresses element, then ga nodes under their ranges. Each
    /// parent is found through its temporary id attribute, which is removed once all nodes are
    /// placed.
    /// </summary>
    private void WriteGroupAddressesToOutput(XmlDocument document)
    {
      XmlNode rootNode = document.GetElementsByTagName("group-addresses")[0];
      foreach (GroupRange groupRange in ListOfGroupRanges)
      {
        XmlNode rangeNode = CreateRangeNodeFromGroupRange(document, groupRange);
        // The range list is built depth-first, with each range added before its children, so a
        // parent range's node already exists when a child looks it up.
        if (string.IsNullOrEmpty(groupRange.ParentRangeId))
        {
          rootNode.AppendChild(rangeNode);
        }
        else
        {
          string xpath = string.Format("//range[@id =\"{0}\"]", groupRange.ParentRangeId);
          XmlNode parentNode = document.SelectSingleNode(xpath);
          if (parentNode != null)
          {
            parentNode.AppendChild(rangeNode);
          }
          else
          {
            // The orphan range is dropped from the output and the conversion is marked Unexpected.
            Logger.WriteLog("GroupRange with parent GroupRange that cannot be found. This project is defect.");
            _lastEncounteredError = ErrorCode.Unexpected;
          }
        }
      }

      foreach (GroupAddress groupAddress in ListOfGroupAddresses)
      {
        if (string.IsNullOrEmpty(groupAddress.ParentGroupRangeId))
        {
          Logger.WriteLog("GroupAddress without a parent GroupRange. The project is defect.");
          _lastEncounteredError = ErrorCode.Unexpected;
        }
        else
        {
          XmlNode addressNode = CreateAddressNodeFromGroupAddress(document, groupAddress);
          var xpath = string.Format("//range[@id = \"{0}\"]", groupAddress.ParentGroupRangeId);
          var ganode = document.SelectSingleNode(xpath);
          // The parent range is assumed to exist; a null result would make AppendChild fail.
          ganode.AppendChild(addressNode);
          AppendLinkedAddressesToNode(document, addressNode, groupAddress);
        }
      }

      RemoveTemporaryIdentifierAttributes(document);
    }

    /// <summary>
    /// Strips the id attributes that only served to attach child nodes to their parents.
    /// </summary>
    private static void RemoveTemporaryIdentifierAttributes(XmlDocument document)
    {
      foreach (XmlNode groupRangeNode in document.SelectNodes("project/group-addresses//range"))
      {
        if (groupRangeNode.Attributes["id"] != null)
          groupRangeNode.Attributes.RemoveNamedItem("id");
      }

      foreach (XmlNode groupRangeNode in document.SelectNodes("project/group-addresses//ga"))
      {
        if (groupRangeNode.Attributes["id"] != null)
          groupRangeNode.Attributes.RemoveNamedItem("id");
      }
    }

    /// <summary>
    /// Adds a linked-gas child with one linked-ga per linked address, in ascending order. Nothing
    /// is added when there are none. Sort reorders the GroupAddress's own list.
    /// </summary>
    private static void AppendLinkedAddressesToNode(XmlDocument document, XmlNode addressNode, GroupAddress groupAddress)
    {
      if (groupAddress.LinkedGroupAddresses.Count == 0)
        return;
      XmlNode linkedGasNode = document.CreateNode(XmlNodeType.Element, "linked-gas", string.Empty);
      groupAddress.LinkedGroupAddresses.Sort();
      foreach (ushort addr in groupAddress.LinkedGroupAddresses)
      {
        XmlNode linkedGaNode = document.CreateNode(XmlNodeType.Element, "linked-ga", string.Empty);
        XmlAttribute addrAttribute = document.CreateAttribute("addr");
        addrAttribute.Value = addr.ToString();
        linkedGaNode.Attributes.Append(addrAttribute);

        linkedGasNode.AppendChild(linkedGaNode);
      }
      addressNode.AppendChild(linkedGasNode);
    }

    /// <summary>
    /// name, addr, description and comment are always written, using empty strings that
    /// AddGroupAddressToList substitutes for missing source values. central, sending and unused are
    /// written only when true.
    /// </summary>
    private static XmlNode CreateAddressNodeFromGroupAddress(XmlDocument document, GroupAddress address)
    {
      XmlNode node = document.CreateNode(XmlNodeType.Element, "ga", string.Empty);
      XmlAttribute idAttribute = document.CreateAttribute("id");
      idAttribute.Value = address.Id;
      node.Attributes.Append(idAttribute);

      XmlAttribute nameAttribute = document.CreateAttribute("name");
      nameAttribute.Value = address.Name;
      node.Attributes.Append(nameAttribute);

      XmlAttribute addrAttribute = document.CreateAttribute("addr");
      addrAttribute.Value = address.Address.ToString();
      node.Attributes.Append(addrAttribute);

      XmlAttribute centralAttribute = document.CreateAttribute("central");
      if (address.Central)
      {
        centralAttribute.Value = XmlConvert.ToString(true);
        node.Attributes.Append(centralAttribute);
      }

      XmlAttribute descriptionAttribute = document.CreateAttribute("description");
      descriptionAttribute.Value = address.Description;
      node.Attributes.Append(descriptionAttribute);

      XmlAttribute commentAttribute = document.CreateAttribute("comment");
      commentAttribute.Value = address.Comment;
      node.Attributes.Append(commentAttribute);

      XmlAttribute sendingAttribute = document.CreateAttribute("sending");
      if (address.Sending)
      {
        sendingAttribute.Value = XmlConvert.ToString(true);
        node.Attributes.Append(sendingAttribute);
      }

      XmlAttribute unusedAttribute = document.CreateAttribute("unused");
      if (address.Unused)
      {
        unusedAttribute.Value = XmlConvert.ToString(true);
        node.Attributes.Append(unusedAttribute);
      }

      return node;
    }

    /// <summary>
    /// Copies id, name, start and end of the range; the id is temporary and removed in
    /// RemoveTemporaryIdentifierAttributes.
    /// </summary>
    private static XmlNode CreateRangeNodeFromGroupRange(XmlDocument document, GroupRange range)
    {
      XmlNode node = document.CreateNode(XmlNodeType.Element, "range", string.Empty);
      XmlAttribute idAttribute = document.CreateAttribute("id");
      idAttribute.Value = range.Id;

      XmlAttribute nameAttribute = document.CreateAttribute("name");
      nameAttribute.Value = range.Name;

      XmlAttribute startAttribute = document.CreateAttribute("start");
      startAttribute.Value = range.Start.ToString();

      XmlAttribute endAttribute = document.CreateAttribute("end");
      endAttribute.Value = range.End.ToString();

      node.Attributes.Append(idAttribute);
      node.Attributes.Append(nameAttribute);
      node.Attributes.Append(startAttribute);
      node.Attributes.Append(endAttribute);

      return node;
    }

    /// <summary>
    /// The group lists have to be built before the device pass, because connectors are resolved by
    /// searching ListOfGroupAddresses.
    /// </summary>
    private void ParseInstallationFileAndAddDeviceInfoToOutputDocument(string installationXmlPath, XmlDocument outputDoc)
    {
      XmlDocument installationDoc = new XmlDocument();
      installationDoc.Load(installationXmlPath);

      CreateListsOfGroupRangesAndGroupAddresses(installationDoc);

      WriteDeviceInfoToOutputDoc(installationDoc, outputDoc);
    }

    /// <summary>
    /// Writes one dev node per DeviceInstance anywhere in the installation file. Each node carries
    /// its individual address, name, description, the temporary product and hardware-program ref
    /// ids, and one placeholder co per active com-object instance with its associations. Every ref
    /// id met is registered once in the matching list and map.
    /// </summary>
    private void WriteDeviceInfoToOutputDoc(XmlDocument installationDoc, XmlDocument outputDoc)
    {
      var nsmanager = new XmlNamespaceManager(installationDoc.NameTable);
      nsmanager.AddNamespace("cyteza", GetNamespaceFromDocument(installationDoc));

      // The descendant search finds device instances at any depth, whether or not they sit under a
      // Line.
      var deviceInstanceNodes = installationDoc.SelectNodes("//cyteza:DeviceInstance", nsmanager);

      XmlNode devicesNode = outputDoc.GetElementsByTagName("devices")[0];
      foreach (XmlNode device in deviceInstanceNodes)
      {
        XmlNode outputDevice = outputDoc.CreateNode(XmlNodeType.Element, "dev", string.Empty);

        var nameAttr = outputDoc.CreateAttribute("name");
        if (device.Attributes["Name"] != null)
          nameAttr.Value = device.Attributes["Name"].Value;

        XmlAttribute addrAttr = outputDoc.CreateAttribute("addr");
        addrAttr.Value = CreateIndividualAddress(device);

        var descAttr = outputDoc.CreateAttribute("description");
        if (device.Attributes["Description"] != null)
          descAttr.Value = device.Attributes["Description"].Value;

        var productRefIdAttr = outputDoc.CreateAttribute("ProductRefId");
        // A missing ProductRefId or Hardware2ProgramRefId attribute makes Value fail on null; both
        // are required on every device.
        var productRefIdValue = device.Attributes["ProductRefId"].Value;
        productRefIdAttr.Value = productRefIdValue;
        outputDevice.Attributes.Append(productRefIdAttr);
        if (!MapOfProductRefIdsToProductInfo.ContainsKey(productRefIdValue))
        {
          MapOfProductRefIdsToProductInfo.Add(productRefIdValue, default(Product));
          _listOfProductRefIds.Add(productRefIdValue);
        }

        var hardware2ProgramRefIdAttr = outputDoc.CreateAttribute("Hardware2ProgramRefId");
        var hardware2ProgramRefIdValue = device.Attributes["Hardware2ProgramRefId"].Value;
        hardware2ProgramRefIdAttr.Value = hardware2ProgramRefIdValue;
        outputDevice.Attributes.Append(hardware2ProgramRefIdAttr);

        if (!MapOfHw2ProgRefIdsToHw2ProgInfo.ContainsKey(hardware2ProgramRefIdValue))
        {
          MapOfHw2ProgRefIdsToHw2ProgInfo.Add(hardware2ProgramRefIdValue, default(Hardware2Program));
          _listOfHardware2ProgramRefIds.Add(hardware2ProgramRefIdValue);
        }

        outputDevice.Attributes.Append(addrAttr);
        outputDevice.Attributes.Append(nameAttr);
        outputDevice.Attributes.Append(descAttr);

        XmlNode comObjectNode = outputDoc.CreateNode(XmlNodeType.Element, "communication-objects", string.Empty);
        var comObjectRefInstances = GetComobjectInstanceRefs(device, nsmanager);

        foreach (XmlNode comObjectRefInstance in comObjectRefInstances)
        {
          // Instances without IsActive, or with IsActive false, produce no co node and are never
          // looked up in the manufacturer files.
          if (comObjectRefInstance.Attributes["IsActive"] != null &&
            XmlConvert.ToBoolean(comObjectRefInstance.Attributes["IsActive"].Value))
          {
            XmlNode comObject = outputDoc.CreateNode(XmlNodeType.Element, "co", string.Empty);
            var reference = comObjectRefInstance.Attributes["RefId"].Value;
            if (!MapOfComObjectRefIdToComObject.ContainsKey(reference))
            {
              MapOfComObjectRefIdToComObject.Add(reference, null);
              _listOfComObjectRefIds.Add(reference);
            }

            XmlAttribute refIdAttr = outputDoc.CreateAttribute("RefId");
            refIdAttr.Value = comObjectRefInstance.Attributes["RefId"].Value;
            comObject.Attributes.Append(refIdAttr);
            Dictionary<GroupAddress, bool> connectedGaDictionary = GetConnectorsFromComObjectInstanceRef(comObjectRefInstance, nsmanager);
            _deviceInstanceConnectors.AddRange(connectedGaDictionary.Keys);
            if (connectedGaDictionary.Count > 0)
            {
              XmlNode associationsNode = outputDoc.CreateNode(XmlNodeType.Element, "associations", string.Empty);
              foreach (GroupAddress connector in connectedGaDictionary.Keys)
              {
                XmlNode assocNode = outputDoc.CreateNode(XmlNodeType.Element, "assoc", string.Empty);
                XmlAttribute addrAttribute = outputDoc.CreateAttribute("addr");
                addrAttribute.Value = connector.Address.ToString();
                assocNode.Attributes.Append(addrAttribute);
                // The send attribute is written only for connectors taken from a Send element.
                if (connectedGaDictionary[connector])
                {
                  XmlAttribute sendAttribute = outputDoc.CreateAttribute("send");
                  sendAttribute.Value = XmlConvert.ToString(true);
                  assocNode.Attributes.Append(sendAttribute);
                }
                associationsNode.AppendChild(assocNode);

                // Called once per connected address, so each address of this object collects links
                // to its non-sending partners.
                AddLinkedGroupAddresses(connector, connectedGaDictionary);
              }

              comObject.AppendChild(associationsNode);
            }

            comObjectNode.AppendChild(comObject);
          }
        }

        outputDevice.AppendChild(comObjectNode);
        devicesNode.AppendChild(outputDevice);
      }
    }

    private static string CreateIndividualAddress(XmlNode device)
    {
      var areaAddr = "-";
      var lineAddr = "-";
      var deviceAddr = "-";

      if (device.Attributes["Address"] != null)
      {
        deviceAddr = device.Attributes["Address"].Value;
      }
      if (device.ParentNode != null && device.ParentNode.Name.ToUpperInvariant() == "LINE")
      {
        if (device.ParentNode.Attributes["Address"] != null)
        {
          lineAddr = device.ParentNode.Attributes["Address"].Value;
        }
        if (device.ParentNode.ParentNode != null && device.ParentNode.ParentNode.Name.ToUpper() == "AREA" && device.ParentNode.ParentNode.Attributes["Address"] != null)
        {
          areaAddr = device.ParentNode.ParentNode.Attributes["Address"].Value;
        }
      }

      return string.Format("{0}.{1}.{2}", areaAddr, lineAddr, deviceAddr);
    }

    /// <summary>
    /// Adds to groupAddress the addresses of the other group addresses connected to the same
    /// object, skipping those connected through Send and those already linked. For example, with A
    /// (100) sending and B (200) and C (300) receiving, A links 200 and 300, B links 300, and C
    /// links 200.
    /// </summary>
    private static void AddLinkedGroupAddresses(
      GroupAddress groupAddress, Dictionary<GroupAddress, 
        bool> groupAddresses)
    {
      foreach (GroupAddress otherGroupAddress in groupAddresses.Keys)
        if (otherGroupAddress != groupAddress && 
          !groupAddress.LinkedGroupAddresses.Contains(otherGroupAddress.Address) && 
          !groupAddresses[otherGroupAddress])
          groupAddress.LinkedGroupAddresses.Add(otherGroupAddress.Address);
    }

    private static XmlNodeList GetComobjectInstanceRefs(XmlNode device, XmlNamespaceManager manager)
    {
      return device.SelectNodes("./cyteza:ComObjectInstanceRefs/cyteza:ComObjectInstanceRef", manager);
    }

    /// <summary>
    /// Resolves each connector child of the instance, whatever its element name, to a GroupAddress
    /// by comparing the Id with a linear search over ListOfGroupAddresses. A match is marked as
    /// used, and as sending when the element is named Send; the Sending flag is never reset. A
    /// reference with no match is logged and marks the conversion Unexpected.
    /// </summary>
    private Dictionary<GroupAddress, bool> GetConnectorsFromComObjectInstanceRef(XmlNode comObjectInstanceRef, XmlNamespaceManager manager)
    {
      var resultDict = new Dictionary<GroupAddress, bool>();
      foreach (XmlNode connectorNode in comObjectInstanceRef.SelectNodes("./cyteza:Connectors/cyteza:*", manager))
      {
        var refId = connectorNode.Attributes["GroupAddressRefId"].Value;

        if (!string.IsNullOrEmpty(refId))
        {
          GroupAddress groupAddress = null;
          foreach (GroupAddress address in ListOfGroupAddresses)
          {
            if (refId == address.Id)
            {
              groupAddress = address;
              break;
            }
          }

          if (groupAddress != null)
          {
            var isSending = connectorNode.Name == "Send";
            if (isSending)
              groupAddress.Sending = true;
            groupAddress.Unused = false;
            resultDict.Add(groupAddress, isSending);
          }
          else
          {
            Logger.WriteLog("A referenced GroupAddress cannot be found. The project is defect.");
            _lastEncounteredError = ErrorCode.Unexpected;
          }
        }
      }

      return resultDict;
    }

    /// <summary>
    /// Collects every group range and group address. When the first child of the GroupAddresses
    /// element is GroupRanges, the walk steps down into that element; otherwise the children of
    /// GroupAddresses are used directly. Each of those children is stored as a top-level range with
    /// an empty parent id and then walked recursively. At least one GroupAddresses element with a
    /// child is required, or the indexing fails.
    /// </summary>
    private void CreateListsOfGroupRangesAndGroupAddresses(XmlDocument installationDoc)
    {
      XmlNodeList groupAddressNodes = installationDoc.GetElementsByTagName("GroupAddresses");

      if (groupAddressNodes[0].ChildNodes[0].Name == "GroupRanges")
        groupAddressNodes = groupAddressNodes[0].ChildNodes;

      foreach (XmlNode node in groupAddressNodes[0].ChildNodes)
      {
        AddGroupRangeToList(node, string.Empty);
        ParseGroupRanges(node);
      }
    }

    /// <summary>
    /// RangeStart and RangeEnd must be numbers from 0 to 65535, and Name and Id must be present, or
    /// conversion or attribute access throws.
    /// </summary>
    private void AddGroupRangeToList(XmlNode groupRange, string parentGroupRangeId)
    {
      GroupRange range = new GroupRange();
      range.Start = Convert.ToUInt16(groupRange.Attributes["RangeStart"].Value);
      range.End = Convert.ToUInt16(groupRange.Attributes["RangeEnd"].Value);
      range.Name = groupRange.Attributes["Name"].Value;
      range.Id = groupRange.Attributes["Id"].Value;
      range.ParentRangeId = parentGroupRangeId;
      _listOfGroupRanges.Add(range);
    }

    /// <summary>
    /// Depth-first walk: a child GroupRange is added before its own children are visited, which
    /// keeps parents ahead of children in the list. GroupAddress children are recorded under the
    /// current range's Id, and any other child nodes are ignored.
    /// </summary>
    private void ParseGroupRanges(XmlNode parentGroupRange)
    {
      if (!parentGroupRange.HasChildNodes)
        return;

      foreach (XmlNode node in parentGroupRange.ChildNodes)
      {
        if (node.Name == "GroupRange")
        {
          if (parentGroupRange.Attributes != null)
            AddGroupRangeToList(node, parentGroupRange.Attributes["Id"].Value);
          ParseGroupRanges(node);
        }
        else if (node.Name == "GroupAddress" && parentGroupRange.Attributes != null)
        {
          AddGroupAddressToList(node, parentGroupRange.Attributes["Id"].Value);
        }
      }
    }

    /// <summary>
    /// Central defaults to false and Comment and Description to empty strings. Sending starts false
    /// and Unused starts true; both are changed later when a device connector references this
    /// address.
    /// </summary>
    private void AddGroupAddressToList(XmlNode node, string parentGroupRangeId)
    {
      if (node.Attributes == null)
        return;

      GroupAddress address = new GroupAddress();
      address.Address = Convert.ToUInt16(node.Attributes["Address"].Value);

      address.Central = node.Attributes["Central"] != null && XmlConvert.ToBoolean(node.Attributes["Central"].Value);

      address.Comment = node.Attributes["Comment"] != null ? node.Attributes["Comment"].Value : string.Empty;

      address.Description = node.Attributes["Description"] != null ? node.Attributes["Description"].Value : string.Empty;

      address.Id = node.Attributes["Id"].Value;
      address.Name = node.Attributes["Name"].Value;
      address.Sending = false;
      address.Unused = true;
      address.ParentGroupRangeId = parentGroupRangeId;
      _listOfGroupAddresses.Add(address);
    }

    /// <summary>
    /// Matches "M-" plus four hex digits, "_A-" plus a 4-2-4 hex digit group, an optional "-O" plus
    /// four hex digits, then "_O-" and "_R-" each with one to five decimal digits. For example,
    /// "M-0001_A-0002-03-0A0B_O-5_R-7" gives programid "M-0001_A-0002-03-0A0B". The pattern is not
    /// anchored, so a match may start anywhere in the string.
    /// </summary>
    private static readonly Regex SRegExApplicationProgram = new Regex("(?<programid>M-[0-9a-fA-F]{4}_A-[0-9a-fA-F]{4}-[0-9a-fA-F]{2}-[0-9a-fA-F]{4}(-O[0-9a-fA-F]{4})?)_O-(?<objectnr>[0-9]{1,5})_R-(?<refnr>[0-9]{1,5})",
      RegexOptions.Compiled | RegexOptions.Singleline);
  }
}
