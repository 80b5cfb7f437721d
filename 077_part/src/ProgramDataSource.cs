/*
 * Exposes one application program's static data: fixup address entries, the load procedure for a
 * merge id, and ranges excluded from device comparison. Each method reads the program's Static
 * part, gives an empty list or null when it is absent, and builds its result anew on each call.
 */
using System.Collections;
using System.Collections.Generic;
using Cyteza.Ets.Xml.ObjectModel;
using Cyteza.Ets.Hawk.TypeDefinitions;

class ProgramDataSource : GcTargetB
{
    DocumentSet documentSet;
    ApplicationProgram applicationProgram;

    public ProgramDataSource(DocumentSet documentSet, ApplicationProgram applicationProgram)
    {
        this.documentSet = documentSet;
        this.applicationProgram = applicationProgram;
        return;
    }

    /// <summary>
    /// Expands each fixup into one entry per offset, addressed as segment base plus offset and
    /// named after the resolved function. Example: a segment at 0x4000 with offsets 2 and 6 yields
    /// 0x4002 and 0x4006.
    /// </summary>
    public virtual IEnumerable<ProgramFixup> BuildAddressEntries()
    {
        List<ProgramFixup> programFixup;

        programFixup = new List<ProgramFixup>();

        if (applicationProgram.Static != null)
        {

            foreach (Fixup fixup in applicationProgram.Static.FixupList)
            {
                ProgramFixup programFixup1;
                IEnumerator<uint> enumerator1;

                // Resolve the function referenced by the fixup.
                MaskEntry function = (MaskEntry)documentSet.ResolveId(fixup.FunctionRef);
                AbsoluteSegment absoluteSegment = (AbsoluteSegment)applicationProgram.GetChildElementById(fixup.CodeSegment);

                // Fixups whose code segment is not found among the program's children are skipped
                // without error.
                if (absoluteSegment != null)
                {
                    // One entry per impacted offset.
                    enumerator1 = fixup.Offset.GetEnumerator();

                    try
                    {
                        while (enumerator1.MoveNext())
                        {
                            uint uint1 = enumerator1.Current;
                            programFixup1 = default(ProgramFixup);
                            // The sum is cast to 16 bits, so it wraps past 0xFFFF: 0xFFF0 + 0x20
                            // gives 0x0010.
                            programFixup1.m_unaddress = (ushort)(absoluteSegment.Address + uint1);
                            programFixup1.m_symbolName = function.Name;
                            programFixup.Add(programFixup1);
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
        }

        return programFixup;
    }

    /// <summary>
    /// Returns the Items of the first load procedure that matches. A mergeId of 0 matches only a
    /// procedure with no merge id, and a nonzero one needs an equal specified merge id, so mergeId
    /// 2 skips both unspecified and 1. Gives null when nothing matches or there is no static part.
    /// </summary>
    public virtual IEnumerable FindLoadProcedure(int mergeId)
    {
        if (applicationProgram.Static != null)
        {
            IEnumerator<ApplicationProgramLoadProcedure> enumerator;
            enumerator = applicationProgram.Static.LoadProcedures.GetEnumerator();

            try
            {
                while (enumerator.MoveNext())
                {
                    ApplicationProgramLoadProcedure loadProcedure = enumerator.Current;
                    bool matches;

                    if (mergeId == 0)
                    {
                        matches = !loadProcedure.MergeIdSpecified;
                    }
                    else
                    {
                        matches = loadProcedure.MergeIdSpecified && (loadProcedure.MergeId == mergeId);
                    }

                    if (matches)
                    {
                        return ((LoadProcedure)loadProcedure).Items;
                    }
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

        return null;
    }

    /// <summary>
    /// Collects exclusions only when DeviceCompare exists: memory exclusions go in first, passed
    /// along with the program's code, then property exclusions.
    /// </summary>
    public virtual IEnumerable<RelativeSegmentUpdate> GetCompareExclusions()
    {
        List<RelativeSegmentUpdate> relativeSegmentUpdates = new List<RelativeSegmentUpdate>();

        if (applicationProgram.Static != null && applicationProgram.Static.DeviceCompare != null)
        {

            Module1.AddExcludedMemory(relativeSegmentUpdates, applicationProgram.Static.DeviceCompare.ExcludeMemory, applicationProgram.Static.Code);
            Module1.AddExcludedProperties(relativeSegmentUpdates, applicationProgram.Static.DeviceCompare.ExcludeProperty);
        }

        return relativeSegmentUpdates;

    }
}
