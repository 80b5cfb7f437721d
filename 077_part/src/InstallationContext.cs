/*
 * Adapts one application program and device from the XML object model into the ICommObjConfig
 * view. BuildComObjectTable flattens the program's static communication object table into an array
 * indexed by object number. It then lays flags from the device's active references over it, then
 * flags and group-address connectors from the catalog's instance references, so later sources win
 * for the values they specify. BuildMaskSettings derives mode bits from the mask version string,
 * and GetRoutingAddresses rebuilds it on each call to decide its result. GetEncoding and
 * group-address lookup both depend on the installation passed to SetInstallation.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Cyteza.Ets.Xml.ObjectModel;
using Cyteza.Ets.Hawk.TypeDefinitions;

internal partial class InstallationContext : ICommObjConfig
{
    /// <summary>
    /// Holds the instance references that BuildComObjectTable reads through GetComObjectRef, asking
    /// it never to create entries.
    /// </summary>
    ProgramCatalog catalog;
    DocumentSet documentsSet;
    Object context;
    /// <summary>
    /// Default installation used to resolve group address ids and to reach the project in
    /// GetEncoding; assigned only through SetInstallation.
    /// </summary>
    Installation installation;
    /// <summary>
    /// Device whose active communication object references are laid over the program's defaults;
    /// when null, BuildComObjectTable returns the static table unchanged.
    /// </summary>
    CytezaXmlDevice myCytezaXmlDevice;
    /// <summary>
    /// Supplies the mask version and the static communication object table, and is index 0 in
    /// GetProgramId.
    /// </summary>
    ApplicationProgram myProgram;
    /// <summary>
    /// Starts as null, in which case GetProgramId(1) returns null.
    /// </summary>
    ApplicationProgram myParent = null;

    /// <summary>
    /// Picks mode bits and an optional model from the mask version, testing in order: "MV-09"
    /// prefix, exact "MV-1900", "MV-10" prefix, then anything else.
    /// </summary>
    public virtual AscExtensions BuildMaskSettings()
    {
        AscExtensions ascExtenstion;

        ascExtenstion = new AscExtensions();

        String s = myProgram.MaskVersion;

        // 4352 (0x1100) and 4353 (0x1101) differ only in the low byte, which is what
        // GetRoutingAddresses tests, so this branch makes it return an empty array.
        if (s.StartsWith("MV-09"))
        {
            ascExtenstion.SupportedModes = 4352;
        }
        else if (s.Equals("MV-1900"))
        {
            // An exact "MV-1900" also gets 4352, plus an explicit model with mode 1, style 1 and
            // Mc set, and a version entry with mode 0.
            AscSupportModel supportedModel0;
            ascExtenstion.SupportedModes = 4352;
            ascExtenstion.ModelSupported = true;

            supportedModel0 = new AscSupportModel();
            supportedModel0.Mode = 1;
            supportedModel0.Style = 1;
            supportedModel0.Mc = true;
            ascExtenstion.SupportedModel = supportedModel0;

            ascExtenstion.SupportedVersion = new AscSupportModel();
            ascExtenstion.SupportedVersion.Mode = 0;


        }
        else
        {
            // Every remaining version gets 4353, so GetRoutingAddresses returns null for it; only
            // an "MV-10" prefix also gets a model entry.
            if ((s.StartsWith("MV-10")))
            {
                ascExtenstion.SupportedModes = 4353;
                AscSupportModel supportedModel;

                supportedModel = new AscSupportModel();
                supportedModel.Mode = (byte)1;
                supportedModel.Style = (byte)1;
                supportedModel.Mc = true;
                ascExtenstion.SupportedModel = supportedModel;
            }
            else
            {
                ascExtenstion.SupportedModes = 4353;
            }
        }

        return ascExtenstion;
    }

    /// <summary>
    /// Index 0 is this program and index 1 the parent; any other index, or a null program at that
    /// index, returns null.
    /// </summary>
    public virtual string GetProgramId(int index)
    {
        if (index == 0 && myProgram != null)
            return myProgram.Id;
        else if (index == 1 && myParent != null)
            return myParent.Id;

        return null;
    }

    /// <summary>
    /// Returns null when the program has no static part or no communication object table; otherwise
    /// an array where slot n holds the object whose Number is n.
    /// </summary>
    public virtual CommObjectAsc[] BuildComObjectTable()
    {
        if (this.myProgram.Static != null && this.myProgram.Static.ComObjectTable != null)
        {
            ComObjectInstanceRef comObjectInstanceRef;
            CommObjectAsc commObjectAsc;
            ComObject comObject;
            CommObjectAsc commObjectAsc1;
            // The capacity is the object count, but the list grows past it when numbers are sparse
            // or larger than the count.
            List<CommObjectAsc> commObjectAscs = new List<CommObjectAsc>(this.myProgram.Static.ComObjectTable.ComObject.Count);
            ComObjectInstanceRefSend comObjectInstanceRefSend;
            IEnumerator<ComObjectInstanceRefReceive> enumerator;
            {
                Installation installation;
                IEnumerator<CytezaXmlDeviceComObjInstRef> enumerator1;
                CytezaXmlDevice cytezaXmlDevice;
                uint uint1;

                int i = 0;

                // The do-while runs only for a non-empty table, so an empty table gives an empty
                // array, not null.
                if (0 < this.myProgram.Static.ComObjectTable.ComObject.Count)
                {
                    do
                    {
                        comObject = this.myProgram.Static.ComObjectTable.ComObject[i];
                        // Base flags come straight from the static object; each Enable flag
                        // becomes true only when it equals Enabled, and m_logIgnore stays false
                        // until an active device reference reaches this slot.
                        commObjectAsc1 = new CommObjectAsc();
                        commObjectAsc1.m_logIgnore = false;
                        int num1 = (comObject.CommunicationFlag == Enable.Enabled) ? 1 : 0;
                        commObjectAsc1.m_com = (num1 != 0);
                        int num2 = (comObject.ReadFlag == Enable.Enabled) ? 1 : 0;
                        commObjectAsc1.m_read = (num2 != 0);
                        int num3 = (comObject.WriteFlag == Enable.Enabled) ? 1 : 0;
                        commObjectAsc1.m_write = (num3 != 0);
                        int num4 = (comObject.TransmitFlag == Enable.Enabled) ? 1 : 0;
                        commObjectAsc1.m_transmit = (num4 != 0);
                        int num5 = (comObject.UpdateFlag == Enable.Enabled) ? 1 : 0;
                        commObjectAsc1.m_update = (num5 != 0);
                        int num6 = (comObject.ReadOnInitFlag == Enable.Enabled) ? 1 : 0;
                        commObjectAsc1.m_readOnInit = (num6 != 0);
                        commObjectAsc1.Priority = comObject.Priority;
                        commObjectAsc1.m_tableType = comObject.ObjectSize;
                        uint1 = comObject.Number;

                        // Pads with placeholders (communication off, size 0) until the list length
                        // reaches the object's number. Example: with length 2 and Number 5, slots
                        // 2, 3 and 4 are added, then the object is appended as slot 5.
                        if (uint1 > (long)commObjectAscs.Count)
                        {
                            do
                            {
                                commObjectAsc = new CommObjectAsc();
                                commObjectAsc.m_logIgnore = false;
                                commObjectAsc.m_com = false;
                                commObjectAsc.m_tableType = 0;
                                commObjectAscs.Add(commObjectAsc);
                            }
                            while (uint1 > (long)commObjectAscs.Count);
                        }
                        // A number equal to the current length is appended; a smaller number
                        // overwrites that slot, so an object filling an earlier placeholder, or a
                        // later object with a duplicate number, replaces the entry there.
                        if ((long)uint1 == (long)commObjectAscs.Count)
                        {
                            commObjectAscs.Add(commObjectAsc1);
                        }
                        else
                        {
                            commObjectAscs[(int)uint1] = commObjectAsc1;
                        }

                        i = i + 1;
                    }
                    while (i < (long)this.myProgram.Static.ComObjectTable.ComObject.Count);
                }

                // Second pass, device overlay; without a device the static defaults are returned
                // as they are.
                cytezaXmlDevice = myCytezaXmlDevice;

                if (cytezaXmlDevice != null)
                {

                    enumerator1 = cytezaXmlDevice.ComObjectInstanceReferences.GetEnumerator();
                    // The try/finally disposes the enumerator even when a lookup or cast throws
                    // part way through.
                    try
                    {
                        while (enumerator1.MoveNext())
                        {
                            CytezaXmlDeviceComObjInstRef input = enumerator1.Current;
                            // Inactive references are skipped, so their slots keep the static
                            // defaults.
                            if (input.IsActive)
                            {
                                // Follows the reference id to a ComObjectRef, then its RefId to
                                // the ComObject, to get the slot number. The list indexer throws
                                // if that number was never reached in the first pass.
                                ComObjectRef comObjectRef = (ComObjectRef)this.myProgram.GetChildElementById(input.CommunicationObjectRefFacade.Id);
                                uint1 = (uint)((ComObject)this.myProgram.GetChildElementById(comObjectRef.RefId)).Number;
                                commObjectAsc = commObjectAscs[(int)uint1];
                                // Set only on slots reached through an active device reference.
                                commObjectAsc.m_logIgnore = true;

                                // First overlay: each flag the ComObjectRef explicitly specifies
                                // replaces the static value, and unspecified flags are kept.
                                if (comObjectRef.CommunicationFlagSpecified)
                                {
                                    int num7 = (comObjectRef.CommunicationFlag == Enable.Enabled) ? 1 : 0;
                                    commObjectAsc.m_com = (num7 != 0);
                                }
                                if (comObjectRef.ReadFlagSpecified)
                                {
                                    int num8 = (comObjectRef.ReadFlag == Enable.Enabled) ? 1 : 0;
                                    commObjectAsc.m_read = (num8 != 0);
                                }
                                if (comObjectRef.WriteFlagSpecified)
                                {
                                    int num9 = (comObjectRef.WriteFlag == Enable.Enabled) ? 1 : 0;
                                    commObjectAsc.m_write = (num9 != 0);
                                }
                                if (comObjectRef.TransmitFlagSpecified)
                                {
                                    int num10 = (comObjectRef.TransmitFlag == Enable.Enabled) ? 1 : 0;
                                    commObjectAsc.m_transmit = (num10 != 0);
                                }
                                if (comObjectRef.UpdateFlagSpecified)
                                {
                                    int num11 = (comObjectRef.UpdateFlag == Enable.Enabled) ? 1 : 0;
                                    commObjectAsc.m_update = (num11 != 0);
                                }
                                if (comObjectRef.ReadOnInitFlagSpecified)
                                {
                                    int num12 = (comObjectRef.ReadOnInitFlag == Enable.Enabled) ? 1 : 0;
                                    commObjectAsc.m_readOnInit = (num12 != 0);
                                }
                                if (comObjectRef.PrioritySpecified)
                                {
                                    commObjectAsc.Priority = comObjectRef.Priority;
                                }
                                // Object size can come only from the ComObjectRef; the instance
                                // reference below carries no size, so this value is final.
                                if (comObjectRef.ObjectSizeSpecified)
                                {
                                    commObjectAsc.m_tableType = comObjectRef.ObjectSize;
                                }
                                // Catalog overlay, looked up without creating an entry; when
                                // present, every flag or priority it specifies wins over both
                                // earlier sources.
                                comObjectInstanceRef = catalog.GetComObjectRef(input.Id, false);
                                if (comObjectInstanceRef != null)
                                {
                                    if (comObjectInstanceRef.CommunicationFlagSpecified)
                                    {
                                        int num13 = (comObjectInstanceRef.CommunicationFlag == Enable.Enabled) ? 1 : 0;
                                        commObjectAsc.m_com = (num13 != 0);
                                    }
                                    if (comObjectInstanceRef.ReadFlagSpecified)
                                    {
                                        int num14 = (comObjectInstanceRef.ReadFlag == Enable.Enabled) ? 1 : 0;
                                        commObjectAsc.m_read = (num14 != 0);
                                    }
                                    if (comObjectInstanceRef.WriteFlagSpecified)
                                    {
                                        int num15 = (comObjectInstanceRef.WriteFlag == Enable.Enabled) ? 1 : 0;
                                        commObjectAsc.m_write = (num15 != 0);
                                    }
                                    if (comObjectInstanceRef.TransmitFlagSpecified)
                                    {
                                        int num16 = (comObjectInstanceRef.TransmitFlag == Enable.Enabled) ? 1 : 0;
                                        commObjectAsc.m_transmit = (num16 != 0);
                                    }
                                    if (comObjectInstanceRef.UpdateFlagSpecified)
                                    {
                                        int num17 = (comObjectInstanceRef.UpdateFlag == Enable.Enabled) ? 1 : 0;
                                        commObjectAsc.m_update = (num17 != 0);
                                    }
                                    if (comObjectInstanceRef.ReadOnInitFlagSpecified)
                                    {
                                        int num18 = (comObjectInstanceRef.ReadOnInitFlag == Enable.Enabled) ? 1 : 0;
                                        commObjectAsc.m_readOnInit = (num18 != 0);
                                    }
                                    if (comObjectInstanceRef.PrioritySpecified)
                                    {
                                        commObjectAsc.Priority = comObjectInstanceRef.Priority;
                                    }
                                    // Connectors replace any group list with a fresh one: the send
                                    // address first if there is one, then each receive address in
                                    // enumeration order.
                                    if (comObjectInstanceRef.Connectors != null)
                                    {
                                        CommObjectAddr commObjectAddr;
                                        GroupAddress groupAddress;
                                        GroupAddress groupAddress1;
                                        CommObjectAddr commObjectAddr1;

                                        commObjectAsc.m_group = new List<CommObjectAddr>();

                                        // Addresses resolve against this context's installation
                                        // unless the reference has a parent, in which case that
                                        // parent's _Parent is taken as the installation.
                                        installation = this.installation;

                                        if (comObjectInstanceRef.Parent != null)
                                        {
                                            installation = (Installation)((Element)comObjectInstanceRef.Parent)._Parent;
                                        }

                                        comObjectInstanceRefSend = comObjectInstanceRef.Connectors.Send;

                                        // With no send connector nothing is added here, so the
                                        // list may hold only receive addresses.
                                        if (comObjectInstanceRefSend != null)
                                        {
                                            commObjectAddr = default(CommObjectAddr);
                                            commObjectAddr.IsSend = true;
                                            commObjectAddr.m_ack = comObjectInstanceRefSend.Acknowledge;
                                            // With an installation, the id is looked up among its
                                            // group addresses and the address is cast to 16 bits.
                                            // Without one, an id of the form "GA:<digits>" is
                                            // parsed directly, e.g. "GA:2049" gives 2049; any
                                            // other id leaves Group at its default.
                                            if (installation != null)
                                            {
                                                groupAddress = (GroupAddress)((Element)installation.GroupAddresses).GetChildElementById(comObjectInstanceRefSend.GroupAddressRefId);
                                                commObjectAddr.Group = (ushort)groupAddress.Address;
                                            }
                                            else if (comObjectInstanceRefSend.GroupAddressRefId.StartsWith("GA:"))
                                            {
                                                // Convert.ToUInt32 throws FormatException on
                                                // non-digit text, and values above 65535 wrap in the
                                                // ushort cast (70000 becomes 4464).
                                                commObjectAddr.Group = (ushort)Convert.ToUInt32(comObjectInstanceRefSend.GroupAddressRefId.Substring(3));
                                            }
                                            commObjectAsc.m_group.Add(commObjectAddr);
                                        }

                                        // Receive connectors follow the same resolution rules but
                                        // are flagged IsSend false.
                                        enumerator = comObjectInstanceRef.Connectors.Receive.GetEnumerator();

                                        try
                                        {
                                            while (enumerator.MoveNext())
                                            {
                                                ComObjectInstanceRefReceive comObjectInstanceRefReceive = enumerator.Current;
                                                commObjectAddr1 = default(CommObjectAddr);
                                                commObjectAddr1.IsSend = false;
                                                commObjectAddr1.m_ack = comObjectInstanceRefReceive.Acknowledge;
                                                if (installation != null)
                                                {
                                                    groupAddress1 = (GroupAddress)((Element)installation.GroupAddresses).GetChildElementById(comObjectInstanceRefReceive.GroupAddressRefId);
                                                    commObjectAddr1.Group = (ushort)groupAddress1.Address;
                                                }
                                                else if (comObjectInstanceRefReceive.GroupAddressRefId.StartsWith("GA:"))
                                                {
                                                    commObjectAddr1.Group = (ushort)Convert.ToUInt32(comObjectInstanceRefReceive.GroupAddressRefId.Substring(3));
                                                }
                                                commObjectAsc.m_group.Add(commObjectAddr1);
                                            }
                                        }
                                        finally
                                        {
                                            if (enumerator != null)
                                            {
                                                enumerator.Dispose();
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    finally
                    {
                        if (enumerator1 != null)
                        {
                            enumerator1.Dispose();
                        }
                    }

                }
            }

            // Slots that were never filled keep their placeholders, so the array length is one
            // more than the highest object number.
            return commObjectAscs.ToArray();
        }

        return null;
    }

    /// <summary>
    /// Builds fresh mask settings and tests the low byte of SupportedModes: 4353 &amp; 255 = 1
    /// returns null, while 4352 &amp; 255 = 0 returns an empty array.
    /// </summary>
    public virtual IEnumerable<ushort> GetRoutingAddresses()
    {
        if ((ushort)(this.BuildMaskSettings().SupportedModes & 255) != (ushort)0)
        {
            return null;
        }

        return new ushort[0];
    }

    /// <summary>
    /// Does nothing; the passed device manager is ignored.
    /// </summary>
    public virtual void ApplyParameters(IDeviceMgr input)
    {

    }

    /// <summary>
    /// Returns null, as GetDescription, GetTextForAddress and GetTypeInfo below do.
    /// </summary>
    public virtual IDeviceMgr GetDefaultSettings()
    {
        return null;
    }

    public virtual string GetDescription()
    {
        return null;
    }

    public virtual string GetTextForAddress(ushort id)
    {
        return null;
    }

    public virtual UserMemory GetTypeInfo()
    {
        return null;
    }

    /// <summary>
    /// Maps the project's code page to an Encoding. Returns null when project information or the
    /// code page is absent, when the value has no case here, or when Encoding.GetEncoding throws
    /// because the runtime does not provide that code page.
    /// </summary>
    public virtual Encoding GetEncoding()
    {
        Encoding encoding;
        // Reaches the project through the installation given to SetInstallation.
        Project project = installation.Parent;

        if (project.ProjectInformation != null && project.ProjectInformation.CodePageSpecified)
        {
            try
            {
                switch (project.ProjectInformation.CodePage)
                {
                    case TextEncoding.ASCII:
                        {
                            encoding = Encoding.ASCII;
                            break;
                        }
                    case TextEncoding.ISO8859_1:
                        {
                            // Named ISO encodings go through Encoding.GetEncoding, which can
                            // throw; the empty catch below turns that into null.
                            encoding = Encoding.GetEncoding("iso-8859-1");
                            break;
                        }
                    case TextEncoding.ISO8859_2:
                        {
                            encoding = Encoding.GetEncoding("iso-8859-2");
                            break;
                        }
                    case TextEncoding.ISO8859_3:
                        {
                            encoding = Encoding.GetEncoding("iso-8859-3");
                            break;
                        }
                    case TextEncoding.ISO8859_4:
                        {
                            encoding = Encoding.GetEncoding("iso-8859-4");
                            break;
                        }
                    case TextEncoding.ISO8859_5:
                        {
                            encoding = Encoding.GetEncoding("iso-8859-5");
                            break;
                        }
                    case TextEncoding.ISO8859_6:
                        {
                            encoding = Encoding.GetEncoding("iso-8859-6");
                            break;
                        }
                    case TextEncoding.ISO8859_7:
                        {
                            encoding = Encoding.GetEncoding("iso-8859-7");
                            break;
                        }
                    case TextEncoding.ISO8859_8:
                        {
                            encoding = Encoding.GetEncoding("iso-8859-8");
                            break;
                        }
                    case TextEncoding.ISO8859_9:
                        {
                            encoding = Encoding.GetEncoding("iso-8859-9");
                            break;
                        }
                    case TextEncoding.ISO8859_10:
                        {
                            encoding = Encoding.GetEncoding("iso-8859-10");
                            break;
                        }
                    case TextEncoding.ISO8859_13:
                        {
                            encoding = Encoding.GetEncoding("iso-8859-13");
                            break;
                        }
                    case TextEncoding.ISO8859_15:
                        {
                            encoding = Encoding.GetEncoding("iso-8859-15");
                            break;
                        }
                    case TextEncoding.UTF8:
                        {
                            encoding = Encoding.UTF8;
                            break;
                        }
                    // Any other code page value returns null rather than a fallback encoding.
                    default:
                        {
                            return null;
                        }
                }

                return encoding;
            }
            catch (Exception)
            {
            }

            return null;
        }

        return null;
    }

    /// <summary>
    /// ProgramCatalog.CreateContext calls this right after construction with the catalog's own
    /// installation, which may be null.
    /// </summary>
    public void SetInstallation(Installation input)
    {
        this.installation = input;
    }

}
