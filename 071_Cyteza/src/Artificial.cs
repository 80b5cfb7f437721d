/*
 * Builds main-group and middle-group ranges and program plugin entries so that legacy callers can
 * walk group addresses by range and list plugins. ArtificialGroupRange holds the shared address,
 * name, description and filter fields. Once MarkDeleted has been called, every access to those
 * fields throws ObjectDisposedException. A main group at address m starts at m << 11, and a middle
 * group ORs its own address << 8 into that value. A middle group fills its sub-group list on first
 * access by scanning all installation group addresses that share that high byte.
 * ArtificialProgramPlugins creates up to three plugin entries from the program's extension GUIDs
 * when it is constructed.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Cyteza.Ets.Sdk.Project;
using Cyteza.Ets.Sdk.Product;

class ArtificialGroupRange
{
    /// <summary>
    /// Set only by MarkDeleted and never cleared; every getter and setter of Address, Name,
    /// Description and Unfiltered checks it first, so a deleted range rejects both reads and
    /// writes.
    /// </summary>
    private bool m_bDeleted;

    private UInt16 m_nAddress;
    private String m_strName;
    private String m_strDescription;
    private Boolean m_bUnfiltered;

    /// <summary>
    /// Name and Description start as null and Unfiltered as false until a setter assigns them.
    /// </summary>
    public ArtificialGroupRange(UInt16 address)
    {
        m_nAddress = address;
        m_bDeleted = false;
    }

    public UInt16 Address
    {
        get
        {
            CheckDeleted();
            return m_nAddress;
        }
        set
        {
            CheckDeleted();
            m_nAddress = value;
        }
    }

    public String Name
    {
        get
        {
            CheckDeleted();
            return m_strName;
        }
        set
        {
            CheckDeleted();
            m_strName = value;
        }
    }

    public String Description
    {
        get
        {
            CheckDeleted();
            return m_strDescription;
        }
        set
        {
            CheckDeleted();
            m_strDescription = value;
        }
    }

    public Boolean Unfiltered
    {
            // U1 marshals the bool to native callers as a single byte instead of the default
            // four-byte BOOL.
            [return: MarshalAs(UnmanagedType.U1)]
        get
        {
            CheckDeleted();
            return m_bUnfiltered;
        }
            [param: MarshalAs(UnmanagedType.U1)]
        set
        {
            CheckDeleted();
            m_bUnfiltered = value;
        }
    }

    /// <summary>
    /// Leaves all fields as they are; only the flag makes later property access throw, and a second
    /// call has no further effect.
    /// </summary>
    public void MarkDeleted()
    {
        m_bDeleted = true;
    }

    private void CheckDeleted()
    {
        if (m_bDeleted)
        {
            throw new ObjectDisposedException("This object has already been deleted");
        }
    }
};

[System.Reflection.DefaultMember("Item")]
class ArtificialMainGroups : List<ArtificialMainGroup>
{
    private Installation m_parent;

    public ArtificialMainGroups(Installation parent)
    {
        m_parent = parent;
    }

    [System.Reflection.Obfuscation(Exclude = true)]
    public Installation Parent
    {
        get
        {
            return m_parent;
        }
    }

    /// <summary>
    /// Linear scan in list order that returns the first range whose Address matches, or null when
    /// none does; when addresses are duplicated, the later entries are never returned.
    /// </summary>
    public ArtificialMainGroup GetMainGroupByAddress(UInt16 address)
    {
        foreach (ArtificialMainGroup ag in this)
        {
            if (ag.Address == address)
            {
                return ag;
            }
        }

        return null;
    }
};

[System.Reflection.DefaultMember("Item")]
class ArtificialMiddleGroups : List<ArtificialMiddleGroup>
{
    private Installation m_installation;
    private Object m_parent;

    public ArtificialMiddleGroups(Installation installation, Object parent)
    {
        m_installation = installation;
        m_parent = parent;
    }

    [System.Reflection.Obfuscation(Exclude = true)]
    public Object Parent
    {
        get
        {
            return m_parent;
        }
    }

    public Installation Installation
    {
        get
        {
            return m_installation;
        }
    }

    public ArtificialMiddleGroup GetMiddleGroupByAddress(UInt16 address)
    {
        foreach (ArtificialMiddleGroup ag in this)
        {
            if (ag.Address == address)
            {
                return ag;
            }
        }

        return null;
    }
};

[System.Reflection.DefaultMember("Item")]
class SubGroupsInArtificialMiddleGroup : List<GroupAddress>
{
    private ArtificialMiddleGroup m_middleGroup;

    public SubGroupsInArtificialMiddleGroup(ArtificialMiddleGroup middleGroup)
    {
        m_middleGroup = middleGroup;
    }

    [System.Reflection.Obfuscation(Exclude = true)]
    public ArtificialMiddleGroup Parent { get { return m_middleGroup; } }
};

class ArtificialMainGroup : ArtificialGroupRange
{
    private ArtificialMiddleGroups m_middleGroups;
    private Installation m_parent;

    public ArtificialMainGroup(Installation parent, UInt16 address) : base(address)
    {
        m_parent = parent;
    }

    public Installation Parent
    {
        get
        {
            return m_parent;
        }
    }

    /// <summary>
    /// Places the main group in the top five bits of a 16-bit address: Address 3 gives 3 &lt;&lt;
    /// 11 = 0x1800. The UInt16 cast drops higher bits, so Address 32 gives 65536, which truncates
    /// to 0.
    /// </summary>
    public UInt16 BaseAddress
    {
        get
        {
            return (UInt16)(Address << 11);
        }
    }
};

class ArtificialMiddleGroup : ArtificialGroupRange
{
    /// <summary>
    /// Holds either an ArtificialMainGroup or a GroupRange; BaseAddress and GroupAddresses cast it
    /// to one of those, so any other type throws InvalidCastException.
    /// </summary>
    private Object m_mainGroup;
    private Installation m_installation;
    private SubGroupsInArtificialMiddleGroup m_groupAddresses;

    public ArtificialMiddleGroup(Installation installation, Object mainGroup, UInt16 address) : base(address)
    {
        m_installation = installation;
        m_mainGroup = mainGroup;
    }

    public Object Parent
    {
        get
        {
            return m_mainGroup;
        }
    }

    public Installation Installation
    {
        get
        {
            return m_installation;
        }
    }

    public SubGroupsInArtificialMiddleGroup GroupAddresses
    {
        get
        {
            // Built on first access and then cached, so group addresses added to the installation
            // later, or a later change of Address, do not show up in the list.
            if (m_groupAddresses == null)
            {
                UInt16 mainGroupAddress;
                // Exact type comparison: a subclass of ArtificialMainGroup does not match here and
                // takes the GroupRange cast instead.
                if (m_mainGroup.GetType() == typeof(ArtificialMainGroup))
                    mainGroupAddress = (UInt16)(((ArtificialMainGroup)(m_mainGroup)).Address << 11);
                else
                    mainGroupAddress = (UInt16)(((GroupRange)(m_mainGroup)).RangeStart & 0xf800);

                // Worked example: main group 3 gives 0x1800, middle group 2 adds 2 << 8 = 0x0200,
                // so baseAddress is 0x1A00.
                UInt16 baseAddress = (UInt16)(Address << 8 | mainGroupAddress);

                m_groupAddresses = new SubGroupsInArtificialMiddleGroup(this);

                foreach (GroupAddress ga in m_installation.AllGroupAddresses)
                {
                    // Keeps every address whose high byte equals baseAddress, so with 0x1A00 the
                    // list takes 0x1A00 through 0x1AFF in AllGroupAddresses order.
                    if ((UInt16)(ga.AddressValue.Address & 0xff00) == baseAddress)
                    {
                        m_groupAddresses.Add(ga);
                    }
                }
            }

            return m_groupAddresses;
        }
    }

    /// <summary>
    /// Same computation as in GroupAddresses, but done on every call, so the result follows the
    /// current Address and parent range.
    /// </summary>
    public UInt16 BaseAddress
    {
        get
        {
            UInt16 mainGroupAddress;
            if (m_mainGroup.GetType() == typeof(ArtificialMainGroup))
                mainGroupAddress = (UInt16)(((ArtificialMainGroup)(m_mainGroup)).Address << 11);
            else
                mainGroupAddress = (UInt16)(((GroupRange)(m_mainGroup)).RangeStart & 0xf800);
            return (UInt16)(Address << 8 | mainGroupAddress);
        }
    }
};

class ArtificialProgramPlugin
{
    private ApplicationProgram m_parent;
    private bool m_bDeleted;

    private UInt16 m_nPluginType;
    private Guid m_pluginCLSID;

    public ArtificialProgramPlugin(ApplicationProgram parent, UInt16 pluginType, Guid pluginCLSID)
    {
        m_parent = parent;
        m_nPluginType = pluginType;
        m_pluginCLSID = pluginCLSID;
        m_bDeleted = false;
    }

    /// <summary>
    /// Unlike PluginType and PluginCLSID, Parent does not check the deleted flag and stays readable
    /// after MarkDeleted.
    /// </summary>
    public ApplicationProgram Parent
    {
        get
        {
            return m_parent;
        }
    }

    public UInt16 PluginType
    {
        get {
            CheckDeleted();
            return m_nPluginType;
        }
    }

    public String PluginCLSID
    {
        get {
            CheckDeleted();
            // Format B gives the 32 hex digits in hyphenated groups enclosed in braces.
            return m_pluginCLSID.ToString("B");
        }
    }

    public void MarkDeleted()
    {
        m_bDeleted = true;
    }

    private void CheckDeleted()
    {
        if (m_bDeleted)
        {
            throw new ObjectDisposedException("This object has already been deleted");
        }
    }
};

[System.Reflection.DefaultMember("Item")]
class ArtificialProgramPlugins : List<ArtificialProgramPlugin>
{
    ApplicationProgram m_parent;

    public ArtificialProgramPlugins(ApplicationProgram parent)
    {
        m_parent = parent;

        // A null Extension leaves the list empty, and each GUID equal to Guid.Empty is skipped, so
        // the list holds zero to three entries, always ordered by type 1, 2, 3.
        if (parent.Extension != null)
        {
            if (parent.Extension.Ets3HawkPlugin != Guid.Empty)
            {
                const UInt16 PT_HAWK_PLUGIN = 1;
                Guid pluginCLSID = parent.Extension.Ets3HawkPlugin;
                Add(new ArtificialProgramPlugin(parent, PT_HAWK_PLUGIN, pluginCLSID));
            }

            if (parent.Extension.Ets3UiPlugin != Guid.Empty)
            {
                const UInt16 PT_UI_PLUGIN = 2;
                Guid pluginCLSID = parent.Extension.Ets3UiPlugin;
                Add(new ArtificialProgramPlugin(parent, PT_UI_PLUGIN, pluginCLSID));
            }

            if (parent.Extension.Ets3DataPlugin != Guid.Empty)
            {
                const UInt16 PT_DATA_PLUGIN = 3;
                Guid pluginCLSID = parent.Extension.Ets3DataPlugin;
                Add(new ArtificialProgramPlugin(parent, PT_DATA_PLUGIN, pluginCLSID));
            }
        }
    }

    [System.Reflection.Obfuscation(Exclude = true)]
    public ApplicationProgram Parent
    {
        get
        {
            return m_parent;
        }
    }
}
