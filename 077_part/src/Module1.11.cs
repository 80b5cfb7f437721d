/*
 * Converts enum values and strings read from the object model in the Cyteza.Ets.Xml.ObjectModel
 * namespace into numeric codes, and writes some of those codes into fixed-layout native records
 * through raw pointer offsets. Most converters are independent switches that return 0 (or a fixed
 * fallback) for values they do not list, so 0 often stands for both a real mapping and an unknown
 * input. The rest is unsafe glue: resetting and reading small buffer structs, getting and setting
 * a text slot, packing three fields into one uint and unpacking them again, and forwarding calls
 * to a managed ServiceEvents object reached through a GCHandle stored in native memory. The unsafe
 * methods rely on fixed byte offsets (0, 2, 4, 8, 12, 16, 20, 36, 48), so any change to the record
 * layouts must be matched here.
 */
using System;

internal partial class Module1
{
    /// <summary>
    /// Maps enum values 0 through 68 to 1 through 69, always one higher, so value 5 gives 6. Any
    /// value outside that range returns 0, which no listed value produces, so callers can treat 0
    /// as "unrecognized".
    /// </summary>
    internal static int ResourceNameToId(Cyteza.Ets.Xml.ObjectModel.ResourceName bbg)
    {
        switch (bbg)
        {
            // Cases are listed one by one instead of computed as value + 1, so any case can be
            // changed on its own without shifting the others.
            case (Cyteza.Ets.Xml.ObjectModel.ResourceName)0:
                return 1;
            case (Cyteza.Ets.Xml.ObjectModel.ResourceName)1:
                return 2;
            case (Cyteza.Ets.Xml.ObjectModel.ResourceName)2:
                return 3;
            case (Cyteza.Ets.Xml.ObjectModel.ResourceName)3:
                return 4;
            case (Cyteza.Ets.Xml.ObjectModel.ResourceName)4:
                return 5;
            case (Cyteza.Ets.Xml.ObjectModel.ResourceName)5:
                return 6;
            case (Cyteza.Ets.Xml.ObjectModel.ResourceName)6:
                return 7;
            case (Cyteza.Ets.Xml.ObjectModel.ResourceName)7:
                return 8;
            case (Cyteza.Ets.Xml.ObjectModel.ResourceName)8:
                return 9;
            case (Cyteza.Ets.Xml.ObjectModel.ResourceName)9:
                return 10;
            case (Cyteza.Ets.Xml.ObjectModel.ResourceName)10:
                return 11;
            case (Cyteza.Ets.Xml.ObjectModel.ResourceName)11:
                return 12;
            case (Cyteza.Ets.Xml.ObjectModel.ResourceName)12:
                return 13;
            case (Cyteza.Ets.Xml.ObjectModel.ResourceName)13:
                return 14;
            case (Cyteza.Ets.Xml.ObjectModel.ResourceName)14:
                return 15;
            case (Cyteza.Ets.Xml.ObjectModel.ResourceName)15:
                return 16;
            case (Cyteza.Ets.Xml.ObjectModel.ResourceName)16:
                return 17;
            case (Cyteza.Ets.Xml.ObjectModel.ResourceName)17:
                return 18;
            case (Cyteza.Ets.Xml.ObjectModel.ResourceName)18:
                return 19;
            case (Cyteza.Ets.Xml.ObjectModel.ResourceName)19:
                return 20;
            case (Cyteza.Ets.Xml.ObjectModel.ResourceName)20:
                return 21;
            case (Cyteza.Ets.Xml.ObjectModel.ResourceName)21:
                return 22;
            case (Cyteza.Ets.Xml.ObjectModel.ResourceName)22:
                return 23;
            case (Cyteza.Ets.Xml.ObjectModel.ResourceName)23:
                return 24;
            case (Cyteza.Ets.Xml.ObjectModel.ResourceName)24:
                return 25;
            case (Cyteza.Ets.Xml.ObjectModel.ResourceName)25:
                return 26;
            case (Cyteza.Ets.Xml.ObjectModel.ResourceName)26:
                return 27;
            case (Cyteza.Ets.Xml.ObjectModel.ResourceName)27:
                return 28;
            case (Cyteza.Ets.Xml.ObjectModel.ResourceName)28:
                return 29;
            case (Cyteza.Ets.Xml.ObjectModel.ResourceName)29:
                return 30;
            case (Cyteza.Ets.Xml.ObjectModel.ResourceName)30:
                return 31;
            case (Cyteza.Ets.Xml.ObjectModel.ResourceName)31:
                return 32;
            case (Cyteza.Ets.Xml.ObjectModel.ResourceName)32:
                return 33;
            case (Cyteza.Ets.Xml.ObjectModel.ResourceName)33:
                return 34;
            case (Cyteza.Ets.Xml.ObjectModel.ResourceName)34:
                return 35;
            case (Cyteza.Ets.Xml.ObjectModel.ResourceName)35:
                return 36;
            case (Cyteza.Ets.Xml.ObjectModel.ResourceName)36:
                return 37;
            case (Cyteza.Ets.Xml.ObjectModel.ResourceName)37:
                return 38;
            case (Cyteza.Ets.Xml.ObjectModel.ResourceName)38:
                return 39;
            case (Cyteza.Ets.Xml.ObjectModel.ResourceName)39:
                return 40;
            case (Cyteza.Ets.Xml.ObjectModel.ResourceName)40:
                return 41;
            case (Cyteza.Ets.Xml.ObjectModel.ResourceName)41:
                return 42;
            case (Cyteza.Ets.Xml.ObjectModel.ResourceName)42:
                return 43;
            case (Cyteza.Ets.Xml.ObjectModel.ResourceName)43:
                return 44;
            case (Cyteza.Ets.Xml.ObjectModel.ResourceName)44:
                return 45;
            case (Cyteza.Ets.Xml.ObjectModel.ResourceName)45:
                return 46;
            case (Cyteza.Ets.Xml.ObjectModel.ResourceName)46:
                return 47;
            case (Cyteza.Ets.Xml.ObjectModel.ResourceName)47:
                return 48;
            case (Cyteza.Ets.Xml.ObjectModel.ResourceName)48:
                return 49;
            case (Cyteza.Ets.Xml.ObjectModel.ResourceName)49:
                return 50;
            case (Cyteza.Ets.Xml.ObjectModel.ResourceName)50:
                return 51;
            case (Cyteza.Ets.Xml.ObjectModel.ResourceName)51:
                return 52;
            case (Cyteza.Ets.Xml.ObjectModel.ResourceName)52:
                return 53;
            case (Cyteza.Ets.Xml.ObjectModel.ResourceName)53:
                return 54;
            case (Cyteza.Ets.Xml.ObjectModel.ResourceName)54:
                return 55;
            case (Cyteza.Ets.Xml.ObjectModel.ResourceName)55:
                return 56;
            case (Cyteza.Ets.Xml.ObjectModel.ResourceName)56:
                return 57;
            case (Cyteza.Ets.Xml.ObjectModel.ResourceName)57:
                return 58;
            case (Cyteza.Ets.Xml.ObjectModel.ResourceName)58:
                return 59;
            case (Cyteza.Ets.Xml.ObjectModel.ResourceName)59:
                return 60;
            case (Cyteza.Ets.Xml.ObjectModel.ResourceName)60:
                return 61;
            case (Cyteza.Ets.Xml.ObjectModel.ResourceName)61:
                return 62;
            case (Cyteza.Ets.Xml.ObjectModel.ResourceName)62:
                return 63;
            case (Cyteza.Ets.Xml.ObjectModel.ResourceName)63:
                return 64;
            case (Cyteza.Ets.Xml.ObjectModel.ResourceName)64:
                return 65;
            case (Cyteza.Ets.Xml.ObjectModel.ResourceName)65:
                return 66;
            case (Cyteza.Ets.Xml.ObjectModel.ResourceName)66:
                return 67;
            case (Cyteza.Ets.Xml.ObjectModel.ResourceName)67:
                return 68;
            case (Cyteza.Ets.Xml.ObjectModel.ResourceName)68:
                return 69;
            // Reached for any enum value not listed above, including values cast from integers
            // outside 0..68.
            default:
                return 0;
        }
    }

    /// <summary>
    /// Input 0 gives flags 3, and inputs 1 and 2 both give flags 2. Every other value gives 4, so
    /// unknown memory types get 4 rather than 0.
    /// </summary>
    internal static MemoryFlags GetMemoryFlags(Cyteza.Ets.Xml.ObjectModel.MemoryType bbg)
    {
        switch (bbg)
        {
            case (Cyteza.Ets.Xml.ObjectModel.MemoryType)0:
                return (MemoryFlags)3;
            case (Cyteza.Ets.Xml.ObjectModel.MemoryType)1:
                return (MemoryFlags)2;
        }

        int bch;
        // Value 2 has to be checked after the switch because the switch handles only 0 and 1;
        // without this branch, 2 would fall into the default of 4.
        if (bbg == (Cyteza.Ets.Xml.ObjectModel.MemoryType)2)
        {
            bch = 2;
        }
        else
        {
            bch = 4;
        }

        return (MemoryFlags)bch;
    }

    /// <summary>
    /// Values 0 through 4 pass through unchanged, and any other value becomes 0, the same result as
    /// input 0.
    /// </summary>
    internal static AccessRights GetAccessRightsValue(Cyteza.Ets.Xml.ObjectModel.ResourceAccessRights bbg)
    {
        switch (bbg)
        {
            case (Cyteza.Ets.Xml.ObjectModel.ResourceAccessRights)0:
                return (AccessRights)0;
            case (Cyteza.Ets.Xml.ObjectModel.ResourceAccessRights)1:
                return (AccessRights)1;
            case (Cyteza.Ets.Xml.ObjectModel.ResourceAccessRights)2:
                return (AccessRights)2;
            case (Cyteza.Ets.Xml.ObjectModel.ResourceAccessRights)3:
                return (AccessRights)3;
            case (Cyteza.Ets.Xml.ObjectModel.ResourceAccessRights)4:
                return (AccessRights)4;
            default:
                return (AccessRights)0;
        }
    }

    /// <summary>
    /// The returned code is not unique across the enum: it counts up from 1 inside runs of
    /// neighboring values, then starts at 1 again. For example, 8 through 13 give 1 through 6, 14
    /// through 20 give 1 through 7, and 10 gives 3. Values past 40 return 0, which no listed value
    /// produces.
    /// </summary>
    internal static uint GetResourceFlavourCode(Cyteza.Ets.Xml.ObjectModel.HawkConfigurationDataResourceResourceTypeFlavour bbg)
    {
        switch (bbg)
        {
            case (Cyteza.Ets.Xml.ObjectModel.HawkConfigurationDataResourceResourceTypeFlavour)0:
                return 1u;
            case (Cyteza.Ets.Xml.ObjectModel.HawkConfigurationDataResourceResourceTypeFlavour)1:
                return 2u;
            case (Cyteza.Ets.Xml.ObjectModel.HawkConfigurationDataResourceResourceTypeFlavour)2:
                return 1u;
            case (Cyteza.Ets.Xml.ObjectModel.HawkConfigurationDataResourceResourceTypeFlavour)3:
                return 1u;
            case (Cyteza.Ets.Xml.ObjectModel.HawkConfigurationDataResourceResourceTypeFlavour)4:
                return 2u;
            case (Cyteza.Ets.Xml.ObjectModel.HawkConfigurationDataResourceResourceTypeFlavour)5:
                return 1u;
            case (Cyteza.Ets.Xml.ObjectModel.HawkConfigurationDataResourceResourceTypeFlavour)6:
                return 2u;
            case (Cyteza.Ets.Xml.ObjectModel.HawkConfigurationDataResourceResourceTypeFlavour)7:
                return 3u;
            case (Cyteza.Ets.Xml.ObjectModel.HawkConfigurationDataResourceResourceTypeFlavour)8:
                return 1u;
            case (Cyteza.Ets.Xml.ObjectModel.HawkConfigurationDataResourceResourceTypeFlavour)9:
                return 2u;
            case (Cyteza.Ets.Xml.ObjectModel.HawkConfigurationDataResourceResourceTypeFlavour)10:
                return 3u;
            case (Cyteza.Ets.Xml.ObjectModel.HawkConfigurationDataResourceResourceTypeFlavour)11:
                return 4u;
            case (Cyteza.Ets.Xml.ObjectModel.HawkConfigurationDataResourceResourceTypeFlavour)12:
                return 5u;
            case (Cyteza.Ets.Xml.ObjectModel.HawkConfigurationDataResourceResourceTypeFlavour)13:
                return 6u;
            case (Cyteza.Ets.Xml.ObjectModel.HawkConfigurationDataResourceResourceTypeFlavour)14:
                return 1u;
            case (Cyteza.Ets.Xml.ObjectModel.HawkConfigurationDataResourceResourceTypeFlavour)15:
                return 2u;
            case (Cyteza.Ets.Xml.ObjectModel.HawkConfigurationDataResourceResourceTypeFlavour)16:
                return 3u;
            case (Cyteza.Ets.Xml.ObjectModel.HawkConfigurationDataResourceResourceTypeFlavour)17:
                return 4u;
            case (Cyteza.Ets.Xml.ObjectModel.HawkConfigurationDataResourceResourceTypeFlavour)18:
                return 5u;
            case (Cyteza.Ets.Xml.ObjectModel.HawkConfigurationDataResourceResourceTypeFlavour)19:
                return 6u;
            case (Cyteza.Ets.Xml.ObjectModel.HawkConfigurationDataResourceResourceTypeFlavour)20:
                return 7u;
            case (Cyteza.Ets.Xml.ObjectModel.HawkConfigurationDataResourceResourceTypeFlavour)21:
                return 1u;
            case (Cyteza.Ets.Xml.ObjectModel.HawkConfigurationDataResourceResourceTypeFlavour)22:
                return 2u;
            case (Cyteza.Ets.Xml.ObjectModel.HawkConfigurationDataResourceResourceTypeFlavour)23:
                return 1u;
            case (Cyteza.Ets.Xml.ObjectModel.HawkConfigurationDataResourceResourceTypeFlavour)24:
                return 2u;
            case (Cyteza.Ets.Xml.ObjectModel.HawkConfigurationDataResourceResourceTypeFlavour)25:
                return 3u;
            case (Cyteza.Ets.Xml.ObjectModel.HawkConfigurationDataResourceResourceTypeFlavour)26:
                return 1u;
            case (Cyteza.Ets.Xml.ObjectModel.HawkConfigurationDataResourceResourceTypeFlavour)27:
                return 1u;
            case (Cyteza.Ets.Xml.ObjectModel.HawkConfigurationDataResourceResourceTypeFlavour)28:
                return 2u;
            case (Cyteza.Ets.Xml.ObjectModel.HawkConfigurationDataResourceResourceTypeFlavour)29:
                return 1u;
            case (Cyteza.Ets.Xml.ObjectModel.HawkConfigurationDataResourceResourceTypeFlavour)30:
                return 1u;
            case (Cyteza.Ets.Xml.ObjectModel.HawkConfigurationDataResourceResourceTypeFlavour)31:
                return 1u;
            case (Cyteza.Ets.Xml.ObjectModel.HawkConfigurationDataResourceResourceTypeFlavour)32:
                return 1u;
            case (Cyteza.Ets.Xml.ObjectModel.HawkConfigurationDataResourceResourceTypeFlavour)33:
                return 1u;
            case (Cyteza.Ets.Xml.ObjectModel.HawkConfigurationDataResourceResourceTypeFlavour)34:
                return 2u;
            case (Cyteza.Ets.Xml.ObjectModel.HawkConfigurationDataResourceResourceTypeFlavour)35:
                return 1u;
            case (Cyteza.Ets.Xml.ObjectModel.HawkConfigurationDataResourceResourceTypeFlavour)36:
                return 2u;
            case (Cyteza.Ets.Xml.ObjectModel.HawkConfigurationDataResourceResourceTypeFlavour)37:
                return 1u;
            case (Cyteza.Ets.Xml.ObjectModel.HawkConfigurationDataResourceResourceTypeFlavour)38:
                return 2u;
            case (Cyteza.Ets.Xml.ObjectModel.HawkConfigurationDataResourceResourceTypeFlavour)39:
                return 1u;
            // Case 40 gives 3 even though case 39 gives 1, so this run does not count up one by
            // one like the runs before it.
            case (Cyteza.Ets.Xml.ObjectModel.HawkConfigurationDataResourceResourceTypeFlavour)40:
                return 3u;
            default:
                return 0u;
        }
    }

    /// <summary>
    /// Input 1 gives kind 1, while 0 and every other value give kind 0, so an unknown procedure
    /// type cannot be told apart from type 0.
    /// </summary>
    internal static ProcedureKind GetProcedureKind(Cyteza.Ets.Xml.ObjectModel.ProcedureType bbg)
    {
        if (bbg != (Cyteza.Ets.Xml.ObjectModel.ProcedureType)0)
        {
            int bch;
            if (bbg == (Cyteza.Ets.Xml.ObjectModel.ProcedureType)1)
            {
                bch = 1;
            }
            else
            {
                bch = 0;
            }

            return (ProcedureKind)bch;
        }

        return (ProcedureKind)0;
    }

    /// <summary>
    /// Matches exact, case-sensitive strings; a null string equals none of the literals and gets
    /// 255, the same as "all" and every unknown string. For example, "par,grp" gives 3, which is
    /// par (1) OR grp (2). A spaced form such as "par, grp" does not match and gets 255.
    /// </summary>
    internal static uint GetAddressFilterMask(string bbg)
    {
        if (bbg == "all")
        {
            return 255u;
        }

        if (bbg == "par")
        {
            return 1u;
        }

        if (bbg == "grp")
        {
            return 2u;
        }

        if (bbg == "par,grp")
        {
            return 3u;
        }

        // 191 is 255 with bit 6 cleared, so "ap1" keeps every low-byte bit except 0x40.
        if (bbg == "ap1")
        {
            return 191u;
        }

        int bch;
        // 786432 is 0xC0000, bits 18 and 19 only. It is the one mask here that sets no bit of the
        // low byte.
        if (!(bbg == "cfg"))
        {
            bch = 255;
        }
        else
        {
            bch = 786432;
        }

        return (uint)bch;
    }

    /// <summary>
    /// Maps feature names 0 through 15 to FeatureIndex 1 through 16, always one higher. Any other
    /// value returns 0.
    /// </summary>
    internal static FeatureIndex GetFeatureNameCode(Cyteza.Ets.Xml.ObjectModel.HawkConfigurationDataFeatureName bbg)
    {
        switch (bbg)
        {
            case (Cyteza.Ets.Xml.ObjectModel.HawkConfigurationDataFeatureName)0:
                return (FeatureIndex)1;
            case (Cyteza.Ets.Xml.ObjectModel.HawkConfigurationDataFeatureName)1:
                return (FeatureIndex)2;
            case (Cyteza.Ets.Xml.ObjectModel.HawkConfigurationDataFeatureName)2:
                return (FeatureIndex)3;
            case (Cyteza.Ets.Xml.ObjectModel.HawkConfigurationDataFeatureName)3:
                return (FeatureIndex)4;
            case (Cyteza.Ets.Xml.ObjectModel.HawkConfigurationDataFeatureName)4:
                return (FeatureIndex)5;
            case (Cyteza.Ets.Xml.ObjectModel.HawkConfigurationDataFeatureName)5:
                return (FeatureIndex)6;
            case (Cyteza.Ets.Xml.ObjectModel.HawkConfigurationDataFeatureName)6:
                return (FeatureIndex)7;
            case (Cyteza.Ets.Xml.ObjectModel.HawkConfigurationDataFeatureName)7:
                return (FeatureIndex)8;
            case (Cyteza.Ets.Xml.ObjectModel.HawkConfigurationDataFeatureName)8:
                return (FeatureIndex)9;
            case (Cyteza.Ets.Xml.ObjectModel.HawkConfigurationDataFeatureName)9:
                return (FeatureIndex)10;
            case (Cyteza.Ets.Xml.ObjectModel.HawkConfigurationDataFeatureName)10:
                return (FeatureIndex)11;
            case (Cyteza.Ets.Xml.ObjectModel.HawkConfigurationDataFeatureName)11:
                return (FeatureIndex)12;
            case (Cyteza.Ets.Xml.ObjectModel.HawkConfigurationDataFeatureName)12:
                return (FeatureIndex)13;
            case (Cyteza.Ets.Xml.ObjectModel.HawkConfigurationDataFeatureName)13:
                return (FeatureIndex)14;
            case (Cyteza.Ets.Xml.ObjectModel.HawkConfigurationDataFeatureName)14:
                return (FeatureIndex)15;
            case (Cyteza.Ets.Xml.ObjectModel.HawkConfigurationDataFeatureName)15:
                return (FeatureIndex)16;
            default:
                return (FeatureIndex)0;
        }
    }

    /// <summary>
    /// Fills an 8-byte feature record: the feature index as an int at offset 0 and bch.Value as an
    /// int at offset 4. The switch below repeats the mapping of GetFeatureNameCode, so a change to
    /// one must be made to the other for the two to agree. bbg must point to at least 8 writable
    /// bytes.
    /// </summary>
    internal static unsafe void WriteFeature(NodeMemory.FeatureRecord* bbg, Cyteza.Ets.Xml.ObjectModel.HawkConfigurationDataFeature bch)
    {
        FeatureIndex bir;
        switch (bch.Name)
        {
            case (Cyteza.Ets.Xml.ObjectModel.HawkConfigurationDataFeatureName)0:
                bir = (FeatureIndex)1;
                break;
            case (Cyteza.Ets.Xml.ObjectModel.HawkConfigurationDataFeatureName)1:
                bir = (FeatureIndex)2;
                break;
            case (Cyteza.Ets.Xml.ObjectModel.HawkConfigurationDataFeatureName)2:
                bir = (FeatureIndex)3;
                break;
            case (Cyteza.Ets.Xml.ObjectModel.HawkConfigurationDataFeatureName)3:
                bir = (FeatureIndex)4;
                break;
            case (Cyteza.Ets.Xml.ObjectModel.HawkConfigurationDataFeatureName)4:
                bir = (FeatureIndex)5;
                break;
            case (Cyteza.Ets.Xml.ObjectModel.HawkConfigurationDataFeatureName)5:
                bir = (FeatureIndex)6;
                break;
            case (Cyteza.Ets.Xml.ObjectModel.HawkConfigurationDataFeatureName)6:
                bir = (FeatureIndex)7;
                break;
            case (Cyteza.Ets.Xml.ObjectModel.HawkConfigurationDataFeatureName)7:
                bir = (FeatureIndex)8;
                break;
            case (Cyteza.Ets.Xml.ObjectModel.HawkConfigurationDataFeatureName)8:
                bir = (FeatureIndex)9;
                break;
            case (Cyteza.Ets.Xml.ObjectModel.HawkConfigurationDataFeatureName)9:
                bir = (FeatureIndex)10;
                break;
            case (Cyteza.Ets.Xml.ObjectModel.HawkConfigurationDataFeatureName)10:
                bir = (FeatureIndex)11;
                break;
            case (Cyteza.Ets.Xml.ObjectModel.HawkConfigurationDataFeatureName)11:
                bir = (FeatureIndex)12;
                break;
            case (Cyteza.Ets.Xml.ObjectModel.HawkConfigurationDataFeatureName)12:
                bir = (FeatureIndex)13;
                break;
            case (Cyteza.Ets.Xml.ObjectModel.HawkConfigurationDataFeatureName)13:
                bir = (FeatureIndex)14;
                break;
            case (Cyteza.Ets.Xml.ObjectModel.HawkConfigurationDataFeatureName)14:
                bir = (FeatureIndex)15;
                break;
            case (Cyteza.Ets.Xml.ObjectModel.HawkConfigurationDataFeatureName)15:
                bir = (FeatureIndex)16;
                break;
            // An unlisted name writes index 0, but its Value is still stored at offset 4.
            default:
                bir = (FeatureIndex)0;
                break;
        }

        *(int*)bbg = (int)bir;
        *(int*)((nint)bbg + 4) = bch.Value;
    }

    /// <summary>
    /// Values 0 through 36 map to themselves, 37 through 44 map to 47 through 54, and 45 through 47
    /// map to 60 through 62; for example, 40 gives 50. The codes 37 to 46 and 55 to 59 are never
    /// produced, and unknown values return 0, the same as input 0.
    /// </summary>
    internal static ushort GetPropTypeCode(Cyteza.Ets.Xml.ObjectModel.PropType bbg)
    {
        switch (bbg)
        {
            case (Cyteza.Ets.Xml.ObjectModel.PropType)0:
                return 0;
            case (Cyteza.Ets.Xml.ObjectModel.PropType)1:
                return 1;
            case (Cyteza.Ets.Xml.ObjectModel.PropType)2:
                return 2;
            case (Cyteza.Ets.Xml.ObjectModel.PropType)3:
                return 3;
            case (Cyteza.Ets.Xml.ObjectModel.PropType)4:
                return 4;
            case (Cyteza.Ets.Xml.ObjectModel.PropType)5:
                return 5;
            case (Cyteza.Ets.Xml.ObjectModel.PropType)6:
                return 6;
            case (Cyteza.Ets.Xml.ObjectModel.PropType)7:
                return 7;
            case (Cyteza.Ets.Xml.ObjectModel.PropType)8:
                return 8;
            case (Cyteza.Ets.Xml.ObjectModel.PropType)9:
                return 9;
            case (Cyteza.Ets.Xml.ObjectModel.PropType)10:
                return 10;
            case (Cyteza.Ets.Xml.ObjectModel.PropType)11:
                return 11;
            case (Cyteza.Ets.Xml.ObjectModel.PropType)12:
                return 12;
            case (Cyteza.Ets.Xml.ObjectModel.PropType)13:
                return 13;
            case (Cyteza.Ets.Xml.ObjectModel.PropType)14:
                return 14;
            case (Cyteza.Ets.Xml.ObjectModel.PropType)15:
                return 15;
            case (Cyteza.Ets.Xml.ObjectModel.PropType)16:
                return 16;
            case (Cyteza.Ets.Xml.ObjectModel.PropType)17:
                return 17;
            case (Cyteza.Ets.Xml.ObjectModel.PropType)18:
                return 18;
            case (Cyteza.Ets.Xml.ObjectModel.PropType)19:
                return 19;
            case (Cyteza.Ets.Xml.ObjectModel.PropType)20:
                return 20;
            case (Cyteza.Ets.Xml.ObjectModel.PropType)21:
                return 21;
            case (Cyteza.Ets.Xml.ObjectModel.PropType)22:
                return 22;
            case (Cyteza.Ets.Xml.ObjectModel.PropType)23:
                return 23;
            case (Cyteza.Ets.Xml.ObjectModel.PropType)24:
                return 24;
            case (Cyteza.Ets.Xml.ObjectModel.PropType)25:
                return 25;
            case (Cyteza.Ets.Xml.ObjectModel.PropType)26:
                return 26;
            case (Cyteza.Ets.Xml.ObjectModel.PropType)27:
                return 27;
            case (Cyteza.Ets.Xml.ObjectModel.PropType)28:
                return 28;
            case (Cyteza.Ets.Xml.ObjectModel.PropType)29:
                return 29;
            case (Cyteza.Ets.Xml.ObjectModel.PropType)30:
                return 30;
            case (Cyteza.Ets.Xml.ObjectModel.PropType)31:
                return 31;
            case (Cyteza.Ets.Xml.ObjectModel.PropType)32:
                return 32;
            case (Cyteza.Ets.Xml.ObjectModel.PropType)33:
                return 33;
            case (Cyteza.Ets.Xml.ObjectModel.PropType)34:
                return 34;
            case (Cyteza.Ets.Xml.ObjectModel.PropType)35:
                return 35;
            case (Cyteza.Ets.Xml.ObjectModel.PropType)36:
                return 36;
            // The output jumps here from 36 to 47, so from this case on the result no longer
            // equals the input.
            case (Cyteza.Ets.Xml.ObjectModel.PropType)37:
                return 47;
            case (Cyteza.Ets.Xml.ObjectModel.PropType)38:
                return 48;
            case (Cyteza.Ets.Xml.ObjectModel.PropType)39:
                return 49;
            case (Cyteza.Ets.Xml.ObjectModel.PropType)40:
                return 50;
            case (Cyteza.Ets.Xml.ObjectModel.PropType)41:
                return 51;
            case (Cyteza.Ets.Xml.ObjectModel.PropType)42:
                return 52;
            case (Cyteza.Ets.Xml.ObjectModel.PropType)43:
                return 53;
            case (Cyteza.Ets.Xml.ObjectModel.PropType)44:
                return 54;
            // A second jump, from 54 to 60.
            case (Cyteza.Ets.Xml.ObjectModel.PropType)45:
                return 60;
            case (Cyteza.Ets.Xml.ObjectModel.PropType)46:
                return 61;
            case (Cyteza.Ets.Xml.ObjectModel.PropType)47:
                return 62;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Writes PropertyID as a ushort at offset 0 and the data type code as a ushort at offset 2.
    /// </summary>
    internal static unsafe void WriteInterfaceProperty(NodeMemory.InterfaceObjectPropertyRecord* bbg, Cyteza.Ets.Xml.ObjectModel.HawkConfigurationDataInterfaceObjectProperty bch)
    {
        *(ushort*)bbg = bch.PropertyID;
        // When the data type is not specified, offset 2 is left untouched and keeps whatever the
        // record held before, so callers that need a known value there must set it first.
        if (bch.PropertyDataTypeSpecified)
        {
            *(ushort*)((nint)bbg + 2) = GetPropTypeCode(bch.PropertyDataType);
        }
    }

    /// <summary>
    /// Resets a header struct: the int at offset 20 becomes 15, the int at offset 16 becomes 0, and
    /// the first byte becomes 0. Before that, j is given the int at offset 0, but only when the
    /// value at offset 20 is at least 16.
    /// </summary>
    internal static unsafe void ResetBufferHeader(BufferHeader* bbg)
    {
        BufferHeader* bch = (BufferHeader*)((nint)bbg + 20);
        // The comparison is unsigned, so a negative int at offset 20 also counts as at least 16
        // and leads to the j call.
        if (16u <= (uint)(*(int*)bch))
        {
            j(*(int*)bbg);
        }

        *(int*)bch = 15;
        *(int*)((nint)bbg + 16) = 0;
        *(sbyte*)bbg = 0;
    }

    /// <summary>
    /// Performs the same steps at the same offsets as ResetBufferHeader, for BufferHeaderView; the
    /// two must be changed together to stay alike.
    /// </summary>
    internal static unsafe void ResetBufferHeaderView(BufferHeaderView* bbg)
    {
        BufferHeaderView* bch = (BufferHeaderView*)((nint)bbg + 20);
        if (16u <= (uint)(*(int*)bch))
        {
            j(*(int*)bbg);
        }
        *(int*)bch = 15;
        *(int*)((nint)bbg + 16) = 0;
        *(sbyte*)bbg = 0;
    }

    /// <summary>
    /// The inner call to a sees the context as a NativeHandleRef2 together with bir, and its result
    /// goes to the outer a along with bch and false. bch is returned so the call can be chained.
    /// </summary>
    internal static unsafe OutputBuffer* InitFromShortBuffer(ContextHandle* bbg, OutputBuffer* bch, ushort* bir)
    {
        a(bbg, bch, a((NativeHandleRef2*)bbg, bir), false);
        return bch;
    }

    /// <summary>
    /// Follows the same pattern as InitFromShortBuffer: the inner a sees the context as a
    /// ContextView, and the outer a fills bch, which is returned.
    /// </summary>
    internal static unsafe ContextOutput* InitFromBufferWithContext(Context* bbg, ContextOutput* bch, BufferHeader* bir)
    {
        a(bbg, bch, a((ContextView*)bbg, bir), false);
        return bch;
    }

    /// <summary>
    /// Hands the collection, read as CollectionInternal, to cjv and returns the same pointer.
    /// </summary>
    internal static unsafe Collection* ReleaseCollection(Collection* bbg)
    {
        cjv((CollectionInternal*)bbg);
        return bbg;
    }

    /// <summary>
    /// Hands the cursor, read as CursorInternal, to cju and returns the same pointer.
    /// </summary>
    internal static unsafe Cursor* ReleaseCursor(Cursor* bbg)
    {
        cju((CursorInternal*)bbg);
        return bbg;
    }

    /// <summary>
    /// Ignores its argument and returns 134217727, which is 2^27 − 1.
    /// </summary>
    internal static unsafe uint GetMaxLengthForContext(Context* bbg)
    {
        return 134217727u;
    }

    /// <summary>
    /// Ignores its argument and returns int.MaxValue as an unsigned value.
    /// </summary>
    internal static unsafe uint GetMaxIntValue(ContextHandle* bbg)
    {
        return 2147483647u;
    }

    /// <summary>
    /// Passes the pointer to cju just as ReleaseCursor does, so CursorTwo is handled through the
    /// CursorInternal view as well.
    /// </summary>
    internal static unsafe CursorTwo* ReleaseCursorTwo(CursorTwo* bbg)
    {
        cju((CursorInternal*)bbg);
        return bbg;
    }

    /// <summary>
    /// Returns the same constant 2^27 − 1 as GetMaxLengthForContext, whatever the argument.
    /// </summary>
    internal static unsafe uint GetMaxLengthForSegment(NativeCopyMarkerH* bbg)
    {
        return 134217727u;
    }

    /// <summary>
    /// Returns its argument unchanged; the pass-through methods below follow the same pattern for
    /// other pointer types.
    /// </summary>
    internal static unsafe ItemRange* PassThroughIterator(ItemRange* bbg)
    {
        return bbg;
    }

    internal static unsafe BufferHeader* PassThroughBufferHeader(BufferHeader* bbg)
    {
        return bbg;
    }

    internal static unsafe Collection* PassThroughCollection(Collection* bbg)
    {
        return bbg;
    }

    internal static unsafe Cursor* PassThroughCursor(Cursor* bbg)
    {
        return bbg;
    }

    internal static unsafe Cursor* ReturnCursorPointer(Cursor* bbg)
    {
        return bbg;
    }

    internal static unsafe Collection* ReturnCollectionPointer(Collection* bbg)
    {
        return bbg;
    }

    /// <summary>
    /// First sets the empty state at offsets 20, 16 and 0, using the same values as
    /// ResetBufferHeader but without its j call. It then passes both pointers to b with start 0 and
    /// count uint.MaxValue, and returns bbg.
    /// </summary>
    internal static unsafe ItemRange* InitIteratorFromSource(ItemRange* bbg, ItemRange* bch)
    {
        *(int*)((nint)bbg + 20) = 15;
        *(int*)((nint)bbg + 16) = 0;
        *(sbyte*)bbg = 0;
        // b is called only after the target is in its reset state, so it starts from known values
        // at offsets 16 and 20.
        b(bbg, bch, 0u, uint.MaxValue);
        return bbg;
    }

    /// <summary>
    /// Copies the short at offset 36 of the header into *bch and returns 0. A null bch returns the
    /// negative status code without reading the header.
    /// </summary>
    internal static unsafe int GetStatusCode(NativeHeader* bbg, short* bch)
    {
        // The output is zeroed first, so it holds a defined value before the header is read.
        if (bch != null)
        {
            *bch = 0;
        }
        else
        {
            return -2147467261;
        }

        *bch = *(short*)((nint)bbg + 36);
        return 0;
    }

    /// <summary>
    /// Translates the short at offset 36: 1 becomes 8 and 4 becomes 16, while 0, 2, 3 and any other
    /// value give 0. For example, a stored 4 writes 16. A null bch returns the same negative code
    /// as GetStatusCode.
    /// </summary>
    internal static unsafe int GetMappedStatus(NativeHeader* bbg, ushort* bch)
    {
        if (bch != null)
        {
            *(short*)bch = 0;
        }
        else
        {
            return -2147467261;
        }

        switch (*(short*)((nint)bbg + 36))
        {
            case 0:
                *(short*)bch = 0;
                break;
            case 1:
                *(short*)bch = 8;
                break;
            // Case 2 writes nothing here and relies on the 0 written above; removing that earlier
            // write would leave the caller's old value in place.
            case 2:
                break;
            case 3:
                *(short*)bch = 0;
                break;
            case 4:
                *(short*)bch = 16;
                break;
        }

        return 0;
    }

    internal static unsafe void ClearShort(short* bbg)
    {
        *bbg = 0;
    }

    internal static unsafe PointerHolder* PassThroughPointer(PointerHolder* bbg)
    {
        return bbg;
    }

    /// <summary>
    /// Reads the text slot at offset 16 through StringToChars and stores the result in *bch as an
    /// int. Returns 0 on success, and the negative pointer code when bch is null.
    /// </summary>
    internal static unsafe int GetTextPointer(TextBuffer* bbg, char** bch)
    {
        int bir;
        char* bkn;
        HandleSlot* bmi = (HandleSlot*)((nint)bbg + 16);
        if (bch == null)
        {
            bir = -2147467261;
        }
        else
        {
            bkn = StringToChars(bmi);
            *(int*)bch = (int)bkn;
            // A null result counts as a failure only when the slot was not empty. An empty slot
            // (0) gives a null text and still returns success.
            if (bkn == null && *(int*)bmi != 0)
            {
                bir = -2147024882;
            }
            else
            {
                bir = 0;
            }
        }

        return bir;
    }

    /// <summary>
    /// Replaces the text slot at offset 16 with the result of d(bch). When bch equals the value
    /// already stored, nothing changes. Every path that reaches the end returns 0.
    /// </summary>
    internal static unsafe int SetText(TextBuffer* bbg, char* bch)
    {
        char* bir;
        uint bkn = (uint)(*(int*)((nint)bbg + 16));
        if (!((nint)bch == (int)bkn))
        {
            // The old slot value goes to ddo before being overwritten, so the earlier value is
            // dealt with before the new one is stored.
            ddo(bkn);
            if (bch != null)
            {
                bir = d(bch);
                *(int*)((nint)bbg + 16) = (int)bir;
                // A non-null result from d is kept and the method returns at once. A null result
                // goes on to c and then to clearing the slot.
                if (bir != null)
                {
                    return 0;
                }

                c(-2147024882);
            }

            *(int*)((nint)bbg + 16) = 0;
        }

        return 0;
    }

    /// <summary>
    /// Sets the state int at offset 8 to 6. ResetTextState sets the same field back to 0, and
    /// GetTextState reads it.
    /// </summary>
    internal static unsafe int SetStateSix(TextBuffer* bbg)
    {
        *(int*)((nint)bbg + 8) = 6;
        return 0;
    }

    internal static unsafe int ResetTextState(TextBuffer* bbg)
    {
        *(int*)((nint)bbg + 8) = 0;
        return 0;
    }

    internal static unsafe int GetTextState(TextBuffer* bbg, uint* bch)
    {
        *(int*)bch = *(int*)((nint)bbg + 8);
        return 0;
    }

    /// <summary>
    /// Reads the int at offset 12, which no method in this file writes.
    /// </summary>
    internal static unsafe int GetTextCount(TextBuffer* bbg, int* bch)
    {
        *bch = *(int*)((nint)bbg + 12);
        return 0;
    }

    /// <summary>
    /// Ignores every argument and reports success without doing anything.
    /// </summary>
    internal static unsafe int BeginEmptyOperation(TextBuffer* bbg, char* bch, GuidBlock* bir, void** bkn)
    {
        return 0;
    }

    /// <summary>
    /// Works like GetTextPointer, but on a HandleSlot passed in directly instead of one at offset
    /// 16 of a TextBuffer.
    /// </summary>
    internal static unsafe int GetTextHolderPointer(HandleSlot* bbg, char** bch)
    {
        if (bch == null)
        {
            return -2147467261;
        }

        char* bir = StringToChars(bbg);
        *(int*)bch = (int)bir;
        if (bir == null && *(int*)bbg != 0)
        {
            return -2147024882;
        }

        return 0;
    }

    /// <summary>
    /// Packs the low byte of bir into bits 24–31, the low byte of bbg into bits 16–23, and bch into
    /// bits 0–15. For example, bbg 0x12, bch 0x3456 and bir 1 give 0x01123456. Higher bits of bbg
    /// and bir are dropped.
    /// </summary>
    internal static uint PackFieldsToUint(ComHandle bbg, ushort bch, int bir)
    {
        return ((uint)(ushort)((byte)bir << 8) | (uint)(byte)(int)bbg) << 16 | bch;
    }

    /// <summary>
    /// Returns bits 16–23, the byte that PackFieldsToUint takes from its ComHandle argument; for
    /// 0x01123456 this gives 0x12.
    /// </summary>
    internal static ComHandle ExtractHighByte(uint bbg)
    {
        return (ComHandle)(byte)(bbg >> 16);
    }

    /// <summary>
    /// Returns bits 0–15, which is the ushort field of PackFieldsToUint.
    /// </summary>
    internal static ushort ExtractLowWord(uint bbg)
    {
        return (ushort)bbg;
    }

    /// <summary>
    /// Returns bits 24–31, the byte that PackFieldsToUint takes from bir; for 0x01123456 this gives
    /// 1.
    /// </summary>
    internal static int ExtractMiddleByte(uint bbg)
    {
        return (byte)((ushort)(bbg >> 16) >> 8);
    }

    /// <summary>
    /// Subtracting 1 maps ErrorKind 1 through 12 to DeviceId 0 through 11. Both 1 and every value
    /// outside 1..12, including 0, give DeviceId 0.
    /// </summary>
    internal static DeviceId MapToProcessKind(ErrorKind bbg)
    {
        switch ((int)bbg - 1)
        {
            case 0:
                return (DeviceId)0;
            case 1:
                return (DeviceId)1;
            case 2:
                return (DeviceId)2;
            case 3:
                return (DeviceId)3;
            case 4:
                return (DeviceId)4;
            case 5:
                return (DeviceId)5;
            case 6:
                return (DeviceId)6;
            case 7:
                return (DeviceId)7;
            case 8:
                return (DeviceId)8;
            case 9:
                return (DeviceId)9;
            case 10:
                return (DeviceId)10;
            case 11:
                return (DeviceId)11;
            default:
                return (DeviceId)0;
        }
    }

    internal static unsafe ArrayItem* PassThroughToken(ArrayItem* bbg)
    {
        return bbg;
    }

    internal static unsafe Marker* PassThroughMarker(Marker* bbg)
    {
        return bbg;
    }

    internal static unsafe Descriptor* PassThroughDescriptor(Descriptor* bbg)
    {
        return bbg;
    }

    internal static unsafe Ticket* PassThroughTicket(Ticket* bbg)
    {
        return bbg;
    }

    internal static unsafe NativeFlags2* PassThroughSlot(NativeFlags2* bbg)
    {
        return bbg;
    }

    /// <summary>
    /// Ignores its arguments and always returns the same fixed negative code.
    /// </summary>
    internal static unsafe int ReturnNotImplemented(ComHost* bbg, char* bch)
    {
        return -2147467263;
    }

    /// <summary>
    /// Packs the arguments into *bmi with the same bit layout as PackFieldsToUint, then forwards
    /// them to CreateEntry on the ServiceEvents object whose GCHandle value is stored at offset 48
    /// of the host.
    /// </summary>
    internal static unsafe int ForwardWriteToHandler(ComHost* bbg, ComHandle bch, ushort bir, int bkn, uint* bmi, SlotRef* bnh)
    {
        *(int*)bmi = ((ushort)((byte)bkn << 8) | (byte)(int)bch) << 16 | bir;
        byte bwh;
        // The flag tests all of bkn, while the packed value keeps only its low byte, so bkn 256
        // packs a 0 byte but still passes true.
        if (bkn == 0)
        {
            bwh = 0;
        }
        else
        {
            bwh = 1;
        }

        nint bnk;
        byte bsk = bwh;
        // The int at offset 48 must hold the value of an allocated GCHandle whose target is a
        // ServiceEvents object. Otherwise the conversion or the cast to ServiceEvents fails.
        bnk = new System.IntPtr(*(int*)((nint)bbg + 48));
        System.Runtime.InteropServices.GCHandle bvf = (System.Runtime.InteropServices.GCHandle)bnk;
        return ((ServiceEvents)bvf.Target).CreateEntry((ComStatus)bch, (int)bir, bsk != 0);
    }

    /// <summary>
    /// Unpacks a value laid out like PackFieldsToUint: bits 16–23 become the status, bits 0–15
    /// become the int argument, and a nonzero bits 24–31 becomes the flag. It then calls
    /// InitializeEntry on the same ServiceEvents target at offset 48. For example, 0x01123456 gives
    /// status 0x12, 0x3456 and true.
    /// </summary>
    internal static unsafe int ForwardReadFromHandler(ComHost* bbg, uint bch, SlotRef* bir)
    {
        uint bkn = bch >> 16;
        byte bsk;
        if ((byte)((ushort)bkn >> 8) == 0)
        {
            bsk = 0;
        }
        else
        {
            bsk = 1;
        }

        nint bmi;
        byte bnh = bsk;
        bmi = new System.IntPtr(*(int*)((nint)bbg + 48));
        System.Runtime.InteropServices.GCHandle bnk = (System.Runtime.InteropServices.GCHandle)bmi;
        return ((ServiceEvents)bnk.Target).InitializeEntry((ComStatus)(int)(byte)bkn, (int)(ushort)bch, bnh != 0);
    }
}
