/*
 * STAND-IN (object model): opens a project into a root from the stand-in's own plain XML file (the
 * engineering program keeps projects in its database, which is not in the code base). The file
 * holds the master data, the manufacturers' product data and the project:
 *
 * <Project Name=".." GroupAddressStyle="ThreeLevel|TwoLevel|Free" ProjectNumber=".." ProjectId="..">
 *   <MasterData> <MediumType Name="TP" Number="0" Text=".." DomainAddressLength="0"/>
 *     <MaskVersion Name="MV-07B0" Version="07B0" MediumType="TP" ManagementModel="Bcu2"/>
 *     <DatapointType Number="1" Name="DPT-1" SizeInBit="1"> <DatapointSubtype Number="1" Name="DPST-1-1"/> </DatapointType> </MasterData>
 *   <Manufacturer Name=".." Number="..">
 *     <ApplicationProgram Id=".." Name=".." Number=".." Version=".." MaskVersion="MV-07B0">
 *       <AbsoluteSegment Id=".." Address="4000" Size="16" Data="hex"/>   (numbers in hex where the name says Address/Version/Data)
 *       <ParameterType Id=".." Name=".." Kind="Number|Restriction|Text|Color|None" SizeInBit=".." Min=".." Max=".."> <Enumeration Value=".." Text=".."/> </ParameterType>
 *       <Parameter Id=".." Name=".." Text=".." Type=".." Value=".." Segment=".." Offset=".." BitOffset=".."/>
 *       <ParameterRef Id=".." Parameter=".." Text=".."/>
 *       <ComObject Id=".." Number=".." Name=".." Text=".." FunctionText=".." ObjectSize="Bit1" Flags="CRWTU"/>
 *       <ComObjectRef Id=".." ComObject=".."/> </ApplicationProgram>
 *     <Hardware Id=".." Name=".." SerialNumber=".."> <Product Id=".." Text=".." OrderNumber=".."/> <Hardware2Program Id=".." ApplicationProgram=".."/> </Hardware>
 *     <CatalogSection Name=".." Number=".."> <CatalogItem Name=".." Product=".." Hardware2Program=".."/> </CatalogSection> </Manufacturer>
 *   <Installation Name=".." BcuKey="FFFFFFFF">
 *     <Area Address="1" Name=".."> <Line Address="1" Name=".." MediumType="TP">
 *       <Device Address="1" Name=".." Hardware2Program=".." Product=".." Building=".." Trade=".." SerialNumber="hex">
 *         <Parameter Ref=".." Value=".."/> <ComObject Ref=".." GroupAddresses="1/1/1 1/1/2"/> </Device> </Line> </Area>
 *     <GroupRange Name=".." Start="2048" End="4095"> <GroupRange ..> <GroupAddress Address="1/1/1" Name=".."/> </GroupRange> </GroupRange>
 *     <BuildingPart Id=".." Name=".." Type="Building"> <BuildingPart .. Type="Room"/> </BuildingPart>
 *     <Trade Id=".." Name=".."/> </Installation> </Project>
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Cyteza.Ets.Common.Types.Enumerations;
using Cyteza.Ets.ObjectModel.MasterData;
using Cyteza.Ets.ObjectModel.Product;
using Cyteza.Ets.ObjectModel.Project;
using Cyteza.Ets.ObjectModel.Project.GroupRanges;

namespace Cyteza.Ets.ObjectModel
{
    public static class ProjectFile
    {
        /// <summary>The namespace the root's namespace resolver maps the prefix "cyteza" to.</summary>
        public const string Namespace = "urn:cyteza:ets:project";

        /// <summary>Opens the project file into the root and returns the project.</summary>
        public static Project.Project Open(Root root, string path)
        {
            return Load(root, XDocument.Load(path).Root);
        }

        public static Project.Project Load(Root root, XElement file)
        {
            var ids = new Dictionary<string, DomObject>();
            LoadMasterData(root.CytezaMasterData, file.Element("MasterData"));
            foreach (XElement element in file.Elements("Manufacturer"))
            {
                root.Manufacturers.Add(LoadManufacturer(root, element, ids));
            }
            var project = new Project.Project
            {
                Name = (string)file.Attribute("Name"),
                ProjectNumber = (string)file.Attribute("ProjectNumber"),
                ProjectId = (ushort?)(int?)file.Attribute("ProjectId") ?? (ushort)(root.Projects.Count + 1),
                GroupAddressStyle = Enum<GroupAddressStyle>(file, "GroupAddressStyle", GroupAddressStyle.ThreeLevel),
                Comment = (string)file.Attribute("Comment")
            };
            root.Projects.Add(project);
            foreach (XElement element in file.Elements("Installation"))
            {
                var installation = new Installation { Name = (string)element.Attribute("Name") ?? "", BcuKey = Hex(element, "BcuKey", 0xFFFFFFFF) };
                project.Installations.Add(installation);
                LoadInstallation(root, installation, element, ids);
            }
            return project;
        }

        private static void LoadMasterData(CytezaMasterData masterData, XElement element)
        {
            if (element == null)
            {
                return;
            }
            foreach (XElement medium in element.Elements("MediumType"))
            {
                masterData.MediumTypes.Add(new MediumType
                {
                    Name = (string)medium.Attribute("Name"),
                    Number = (uint?)medium.Attribute("Number") ?? 0,
                    Text = (string)medium.Attribute("Text"),
                    DomainAddressLength = (short?)(int?)medium.Attribute("DomainAddressLength") ?? 0
                });
            }
            foreach (XElement mask in element.Elements("MaskVersion"))
            {
                var maskVersion = new MaskVersion
                {
                    Name = (string)mask.Attribute("Name"),
                    Version = (ushort)Hex(mask, "Version", 0),
                    ManagementModel = Enum<ManagementModels>(mask, "ManagementModel", ManagementModels.None),
                    MediumType = masterData.MediumTypes.FirstOrDefault(m => m.Name == (string)mask.Attribute("MediumType"))
                };
                maskVersion.Id = new ID(maskVersion.Name);
                masterData.MaskVersions.Add(maskVersion);
                foreach (XElement entry in mask.Elements("MaskEntry"))
                {
                    maskVersion.MaskEntries.Add(new MaskEntry { Name = (string)entry.Attribute("Name"), Address = (ushort)Hex(entry, "Address", 0) });
                }
            }
            foreach (XElement type in element.Elements("DatapointType"))
            {
                var datapointType = new DatapointType
                {
                    Name = (string)type.Attribute("Name"),
                    Number = (uint?)type.Attribute("Number") ?? 0,
                    Text = (string)type.Attribute("Text"),
                    SizeInBit = (uint?)type.Attribute("SizeInBit") ?? 0
                };
                masterData.DatapointTypes.Add(datapointType);
                foreach (XElement subtype in type.Elements("DatapointSubtype"))
                {
                    datapointType.DatapointSubtypes.Add(new DatapointSubtype { Name = (string)subtype.Attribute("Name"), Number = (uint?)subtype.Attribute("Number") ?? 0, Text = (string)subtype.Attribute("Text") });
                }
            }
        }

        private static Manufacturer LoadManufacturer(Root root, XElement element, Dictionary<string, DomObject> ids)
        {
            var manufacturer = new Manufacturer
            {
                Name = (string)element.Attribute("Name"),
                CytezaManufacturerId = (ushort?)(int?)element.Attribute("Number") ?? 0,
                DefaultLanguage = CultureInfo.InvariantCulture
            };
            foreach (XElement program in element.Elements("ApplicationProgram"))
            {
                manufacturer.ApplicationPrograms.Add(LoadApplicationProgram(root, program, ids));
            }
            foreach (XElement hardwareElement in element.Elements("Hardware"))
            {
                var hardware = new Hardware
                {
                    Name = (string)hardwareElement.Attribute("Name"),
                    SerialNumber = (string)hardwareElement.Attribute("SerialNumber"),
                    VersionNumber = (ushort?)(int?)hardwareElement.Attribute("VersionNumber") ?? 0,
                    IsCoupler = (bool?)hardwareElement.Attribute("IsCoupler") ?? false
                };
                manufacturer.Hardware.Add(hardware);
                Register(ids, hardwareElement, hardware);
                foreach (XElement productElement in hardwareElement.Elements("Product"))
                {
                    var product = new Product.Product { Text = (string)productElement.Attribute("Text"), OrderNumber = (string)productElement.Attribute("OrderNumber"), DefaultLanguage = CultureInfo.InvariantCulture };
                    hardware.Products.Add(product);
                    Register(ids, productElement, product);
                }
                foreach (XElement link in hardwareElement.Elements("Hardware2Program"))
                {
                    var hardware2Program = new Hardware2Program { ApplicationProgram = Ref<ApplicationProgram>(ids, link, "ApplicationProgram") };
                    hardware.HasApplicationProgram = hardware2Program.ApplicationProgram != null;
                    hardware.Hardware2Programs.Add(hardware2Program);
                    Register(ids, link, hardware2Program);
                }
            }
            foreach (XElement section in element.Elements("CatalogSection"))
            {
                manufacturer.CatalogSections.Add(LoadCatalogSection(section, ids));
            }
            return manufacturer;
        }

        private static CatalogSection LoadCatalogSection(XElement element, Dictionary<string, DomObject> ids)
        {
            var section = new CatalogSection { Name = (string)element.Attribute("Name"), Number = (string)element.Attribute("Number"), DefaultLanguage = CultureInfo.InvariantCulture };
            foreach (XElement child in element.Elements("CatalogSection"))
            {
                section.ChildCatalogSections.Add(LoadCatalogSection(child, ids));
            }
            foreach (XElement itemElement in element.Elements("CatalogItem"))
            {
                section.CatalogItems.Add(new CatalogItem
                {
                    Name = (string)itemElement.Attribute("Name"),
                    Number = (int?)itemElement.Attribute("Number") ?? 0,
                    Product = Ref<Product.Product>(ids, itemElement, "Product"),
                    Hardware2Program = Ref<Hardware2Program>(ids, itemElement, "Hardware2Program"),
                    DefaultLanguage = CultureInfo.InvariantCulture
                });
            }
            return section;
        }

        private static ApplicationProgram LoadApplicationProgram(Root root, XElement element, Dictionary<string, DomObject> ids)
        {
            var program = new ApplicationProgram
            {
                Name = (string)element.Attribute("Name"),
                ApplicationNumber = (ushort)Hex(element, "Number", 0),
                ApplicationVersion = (byte)Hex(element, "Version", 0),
                MaskVersion = root.CytezaMasterData.MaskVersions.FirstOrDefault(m => m.Name == (string)element.Attribute("MaskVersion")),
                DefaultLanguage = CultureInfo.InvariantCulture,
                ApplicationProgramOptions = new ApplicationProgramOptions()
            };
            Register(ids, element, program);
            foreach (XElement segmentElement in element.Elements("AbsoluteSegment"))
            {
                byte[] data = Bytes(segmentElement, "Data");
                var segment = new ApplicationAbsoluteSegment { Address = Hex(segmentElement, "Address", 0), Size = (uint?)segmentElement.Attribute("Size") ?? (uint)data.Length, Data = data };
                program.AbsoluteSegments.Add(segment);
                Register(ids, segmentElement, segment);
            }
            foreach (XElement table in element.Elements("AddressTable").Concat(element.Elements("AssociationTable")))
            {
                var loaded = new ApplicationTable { Segment = Ref<ApplicationAbsoluteSegment>(ids, table, "Segment"), Offset = (uint?)table.Attribute("Offset") ?? 0, MaxEntries = (uint?)table.Attribute("MaxEntries") ?? 0 };
                if (table.Name == "AddressTable")
                {
                    program.AddressTable = loaded;
                }
                else
                {
                    program.AssociationTable = loaded;
                }
            }
            foreach (XElement typeElement in element.Elements("ParameterType"))
            {
                ParameterType type = LoadParameterType(typeElement);
                program.ParameterTypes.Add(type);
                Register(ids, typeElement, type);
            }
            foreach (XElement parameterElement in element.Elements("Parameter"))
            {
                Parameter parameter;
                if (parameterElement.Attribute("Segment") != null)
                {
                    parameter = new MemoryParameter
                    {
                        CodeSegment = Ref<ApplicationSegment>(ids, parameterElement, "Segment"),
                        Offset = (uint?)parameterElement.Attribute("Offset") ?? 0,
                        BitOffset = (byte?)(int?)parameterElement.Attribute("BitOffset") ?? 0
                    };
                }
                else
                {
                    parameter = new Parameter();
                }
                parameter.Name = (string)parameterElement.Attribute("Name");
                parameter.Text = (string)parameterElement.Attribute("Text");
                parameter.Access = Enum<Access>(parameterElement, "Access", Access.ReadWrite);
                parameter.ParameterType = Ref<ParameterType>(ids, parameterElement, "Type");
                parameter.Value = (string)parameterElement.Attribute("Value");
                program.Parameters.Parameters.Add(parameter);
                Register(ids, parameterElement, parameter);
            }
            int displayOrder = 0;
            foreach (XElement referenceElement in element.Elements("ParameterRef"))
            {
                var parameter = Ref<Parameter>(ids, referenceElement, "Parameter");
                var reference = new ParameterReference
                {
                    Parameter = parameter,
                    Name = parameter?.Name,
                    Text = (string)referenceElement.Attribute("Text") ?? parameter?.Text,
                    Access = parameter?.Access ?? Access.ReadWrite,
                    DisplayOrder = displayOrder++
                };
                if (referenceElement.Attribute("Value") != null)
                {
                    reference.Value = (string)referenceElement.Attribute("Value");
                }
                program.ParameterReferences.Add(reference);
                Register(ids, referenceElement, reference);
            }
            foreach (XElement objectElement in element.Elements("ComObject"))
            {
                var comObject = new CommunicationObject { Number = (uint?)objectElement.Attribute("Number") ?? 0 };
                ReadComObject(comObject, objectElement);
                program.CommunicationObjects.Add(comObject);
                Register(ids, objectElement, comObject);
            }
            foreach (XElement referenceElement in element.Elements("ComObjectRef"))
            {
                var comObject = Ref<CommunicationObject>(ids, referenceElement, "ComObject");
                var reference = new CommunicationObjectReference
                {
                    CommunicationObject = comObject,
                    Name = comObject.Name,
                    Text = comObject.Text,
                    FunctionText = comObject.FunctionText,
                    ObjectSize = comObject.ObjectSize,
                    Priority = comObject.Priority,
                    CommunicationFlag = comObject.CommunicationFlag,
                    ReadFlag = comObject.ReadFlag,
                    WriteFlag = comObject.WriteFlag,
                    TransmitFlag = comObject.TransmitFlag,
                    UpdateFlag = comObject.UpdateFlag,
                    ReadOnInitFlag = comObject.ReadOnInitFlag
                };
                ReadComObject(reference, referenceElement);
                program.CommunicationObjectReferences.Add(reference);
                Register(ids, referenceElement, reference);
            }
            return program;
        }

        private static ParameterType LoadParameterType(XElement element)
        {
            ParameterType type;
            switch ((string)element.Attribute("Kind"))
            {
                case "Number":
                    type = new ParameterTypeNumber
                    {
                        SizeInBit = (uint?)element.Attribute("SizeInBit") ?? 8,
                        MinInclusive = (long?)element.Attribute("Min") ?? 0,
                        MaxInclusive = (long?)element.Attribute("Max") ?? 255,
                        NumberType = Enum<NumberTypes>(element, "NumberType", NumberTypes.UnsignedInt)
                    };
                    break;
                case "Color":
                    type = new ParameterTypeColor();
                    break;
                case "Restriction":
                    var restriction = new ParameterTypeRestriction { SizeInBit = (long?)element.Attribute("SizeInBit") ?? 8, BaseType = BaseTypes.Enumeration };
                    int order = 0;
                    foreach (XElement enumeration in element.Elements("Enumeration"))
                    {
                        restriction.Enumerations.Add(new TypeRestrictionEnumeration { Value = (uint)enumeration.Attribute("Value"), Text = (string)enumeration.Attribute("Text"), DisplayOrder = order++ });
                    }
                    type = restriction;
                    break;
                case "Text":
                    type = new ParameterTypeText { SizeInBit = (long?)element.Attribute("SizeInBit") ?? 8 };
                    break;
                default:
                    type = new ParameterTypeNone();
                    break;
            }
            type.Name = (string)element.Attribute("Name");
            return type;
        }

        private static void ReadComObject(CommunicationObjectBase comObject, XElement element)
        {
            comObject.Name = (string)element.Attribute("Name") ?? comObject.Name;
            comObject.Text = (string)element.Attribute("Text") ?? comObject.Text;
            comObject.FunctionText = (string)element.Attribute("FunctionText") ?? comObject.FunctionText;
            comObject.ObjectSize = Enum(element, "ObjectSize", comObject.ObjectSize);
            comObject.Priority = Enum(element, "Priority", comObject.Priority);
            string flags = (string)element.Attribute("Flags");
            if (flags != null)
            {
                comObject.CommunicationFlag = flags.Contains("C");
                comObject.ReadFlag = flags.Contains("R");
                comObject.WriteFlag = flags.Contains("W");
                comObject.TransmitFlag = flags.Contains("T");
                comObject.UpdateFlag = flags.Contains("U");
                comObject.ReadOnInitFlag = flags.Contains("I");
            }
        }

        private static void LoadInstallation(Root root, Installation installation, XElement element, Dictionary<string, DomObject> ids)
        {
            foreach (XElement rangeElement in element.Elements("GroupRange"))
            {
                LoadGroupRange(installation.GroupRanges, installation.ParentProject.GroupAddressStyle, null, rangeElement);
            }
            foreach (XElement partElement in element.Elements("BuildingPart"))
            {
                LoadBuildingPart(installation.Buildings, partElement, ids);
            }
            foreach (XElement tradeElement in element.Elements("Trade"))
            {
                LoadTrade(installation.Trades, tradeElement, ids);
            }
            foreach (XElement areaElement in element.Elements("Area"))
            {
                var area = new Area { Address = (ushort)(int)areaElement.Attribute("Address"), Name = (string)areaElement.Attribute("Name") };
                installation.Areas.Add(area);
                foreach (XElement lineElement in areaElement.Elements("Line"))
                {
                    var line = new Line
                    {
                        Address = (ushort)(int)lineElement.Attribute("Address"),
                        Name = (string)lineElement.Attribute("Name"),
                        MediumType = root.CytezaMasterData.MediumTypes.FirstOrDefault(m => m.Name == ((string)lineElement.Attribute("MediumType") ?? "TP"))
                    };
                    area.Lines.Add(line);
                    installation.DefaultLine = installation.DefaultLine ?? line;
                    foreach (XElement deviceElement in lineElement.Elements("Device"))
                    {
                        LoadDevice(installation, line, deviceElement, ids);
                    }
                }
            }
            foreach (XElement deviceElement in element.Elements("Device"))
            {
                LoadDevice(installation, null, deviceElement, ids);
            }
        }

        private static void LoadDevice(Installation installation, Line line, XElement element, Dictionary<string, DomObject> ids)
        {
            var hardware2Program = Ref<Hardware2Program>(ids, element, "Hardware2Program");
            var product = Ref<Product.Product>(ids, element, "Product") ?? hardware2Program?.Parent.Products.FirstOrDefault();
            Device device = Operations.DeviceFactory.Create(installation, product, hardware2Program, (string)element.Attribute("Name") ?? product?.Text);
            device.Line = line;
            device.Address = (ushort?)(int?)element.Attribute("Address");
            device.SerialNumber = element.Attribute("SerialNumber") == null ? null : Bytes(element, "SerialNumber");
            device.Building = Ref<BuildingPart>(ids, element, "Building");
            device.Trade = Ref<Trade>(ids, element, "Trade");
            foreach (XElement parameterElement in element.Elements("Parameter"))
            {
                var reference = Ref<ParameterReference>(ids, parameterElement, "Ref");
                device.ParameterInstanceRefs.First(p => p.ParameterReference == reference).Value = (string)parameterElement.Attribute("Value");
            }
            foreach (XElement objectElement in element.Elements("ComObject"))
            {
                var reference = Ref<CommunicationObjectReference>(ids, objectElement, "Ref");
                CommunicationObjectInstanceReference comObject = device.ComObjectInstanceReferences.First(c => c.CommunicationObjectReference == reference);
                foreach (string text in ((string)objectElement.Attribute("GroupAddresses") ?? "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    ushort address = GroupAddressNumber(text);
                    GroupAddress groupAddress = installation.GroupRanges.SelectMany(r => r.AllGroupAddressesInRange).First(a => a.Address == address);
                    Operations.Links.Link(groupAddress, comObject);
                }
            }
        }

        private static void LoadGroupRange(ReadOnlyDomCollection collection, GroupAddressStyle style, GroupRange parent, XElement element)
        {
            GroupRange range = style == GroupAddressStyle.Free ? new FreeGroupRange()
                : parent is ThreeLevelMainGroup ? new ThreeLevelMiddleGroup()
                : style == GroupAddressStyle.ThreeLevel ? (GroupRange)new ThreeLevelMainGroup()
                : new TwoLevelMainGroup();
            range.Name = (string)element.Attribute("Name");
            range.RangeStart = (ushort)(int)element.Attribute("Start");
            range.RangeEnd = (ushort)(int)element.Attribute("End");
            collection.InsertItem(range);
            foreach (XElement child in element.Elements("GroupRange"))
            {
                LoadGroupRange(range.ChildRanges, style, range, child);
            }
            foreach (XElement addressElement in element.Elements("GroupAddress"))
            {
                var groupAddress = new GroupAddress { Address = GroupAddressNumber((string)addressElement.Attribute("Address")), Name = (string)addressElement.Attribute("Name") };
                range.ChildAddresses.Add(groupAddress);
            }
        }

        private static void LoadBuildingPart(ReadOnlyDomCollection collection, XElement element, Dictionary<string, DomObject> ids)
        {
            var part = new BuildingPart { Name = (string)element.Attribute("Name"), Number = (string)element.Attribute("Number"), Type = Enum(element, "Type", BuildingPartType.BuildingPart) };
            collection.InsertItem(part);
            Register(ids, element, part);
            foreach (XElement child in element.Elements("BuildingPart"))
            {
                LoadBuildingPart(part.BuildingParts, child, ids);
            }
        }

        private static void LoadTrade(ReadOnlyDomCollection collection, XElement element, Dictionary<string, DomObject> ids)
        {
            var trade = new Trade { Name = (string)element.Attribute("Name"), Number = (string)element.Attribute("Number") };
            collection.InsertItem(trade);
            Register(ids, element, trade);
            foreach (XElement child in element.Elements("Trade"))
            {
                LoadTrade(trade.Trades, child, ids);
            }
        }

        /// <summary>A group address as main/middle/sub, main/sub or a number.</summary>
        internal static ushort GroupAddressNumber(string text)
        {
            string[] parts = text.Split('/');
            switch (parts.Length)
            {
                case 3:
                    return (ushort)((int.Parse(parts[0]) << 11) | (int.Parse(parts[1]) << 8) | int.Parse(parts[2]));
                case 2:
                    return (ushort)((int.Parse(parts[0]) << 11) | int.Parse(parts[1]));
                default:
                    return ushort.Parse(text);
            }
        }

        private static void Register(Dictionary<string, DomObject> ids, XElement element, DomObject item)
        {
            string id = (string)element.Attribute("Id");
            if (id != null)
            {
                ids[id] = item;
                item.Id = new ID(id);
            }
        }

        private static T Ref<T>(Dictionary<string, DomObject> ids, XElement element, string attribute) where T : DomObject
        {
            string id = (string)element.Attribute(attribute);
            if (id == null)
            {
                return null;
            }
            if (!ids.TryGetValue(id, out DomObject item) || !(item is T))
            {
                throw new FormatException(string.Format("{0} '{1}' of <{2}> refers to no {3}.", attribute, id, element.Name, typeof(T).Name));
            }
            return (T)item;
        }

        private static T Enum<T>(XElement element, string attribute, T fallback) where T : struct
        {
            string text = (string)element.Attribute(attribute);
            return text == null ? fallback : (T)System.Enum.Parse(typeof(T), text);
        }

        private static uint Hex(XElement element, string attribute, uint fallback)
        {
            string text = (string)element.Attribute(attribute);
            return text == null ? fallback : Convert.ToUInt32(text, 16);
        }

        private static byte[] Bytes(XElement element, string attribute)
        {
            string text = ((string)element.Attribute(attribute) ?? "").Replace(" ", "");
            return Enumerable.Range(0, text.Length / 2).Select(i => Convert.ToByte(text.Substring(2 * i, 2), 16)).ToArray();
        }
    }
}
