/*
 * Looks up application programs in a document set and hands out views of them. FindProgram and
 * GetProgramById wrap a program in a ProgramDataSource, while CreateContext builds an
 * InstallationContext that shares this catalog's document set and current installation.
 * GetComObjectRef keeps an id-keyed store of instance references that is created lazily.
 */
using System.Collections.Generic;
using Cyteza.Ets.Xml.ObjectModel;
using Cyteza.Ets.Hawk.TypeDefinitions;

public class ProgramCatalog : ManagedTarget
{
    private DocumentSet documentSet;
    /// <summary>
    /// Created on the first GetComObjectRef call with create set; until then every lookup returns
    /// null.
    /// </summary>
    private Dictionary<string, ComObjectInstanceRef> comObjectRefs;
    private Installation installation;

    public ProgramCatalog(DocumentSet documentSet)
    {
        this.documentSet = documentSet;
    }

    /// <summary>
    /// The context receives the installation held at this moment; a later SetInstallation call here
    /// does not reach contexts already created.
    /// </summary>
    public virtual ICommObjConfig CreateContext(object context)
    {
        InstallationContext installationContext = new InstallationContext(this, documentSet, context);
        installationContext.SetInstallation(this.installation);
        return installationContext;
    }

    /// <summary>
    /// Searches documents in order for the element with id "M-" plus the manufacturer id as four
    /// uppercase hex digits (0x0083 gives "M-0083"). Returns the first program there with matching
    /// number and version, or null.
    /// </summary>
    public virtual GcTargetB FindProgram(ushort manufacturerId, ushort applicationNumber, byte applicationVersion)
    {
        Document[] documents = documentSet.Documents;

        for (int i = 0; i < documents.Length; i++)
        {
            Manufacturer manufacturer = (Manufacturer)documents[i].GetElementById(string.Format("M-{0:X4}", manufacturerId));

            if (manufacturer != null)
            {
                IEnumerator<ApplicationProgram> enumerator = manufacturer.ApplicationPrograms.GetEnumerator();

                try
                {
                    while (enumerator.MoveNext())
                    {
                        ApplicationProgram program = enumerator.Current;

                        if (program.ApplicationNumber == applicationNumber && program.ApplicationVersion == applicationVersion)
                        {
                            return new ProgramDataSource(documentSet, program);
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
        }

        return null;
    }

    /// <summary>
    /// Unlike FindProgram this always returns a data source, which wraps null if the id resolves to
    /// nothing.
    /// </summary>
    public virtual GcTargetB GetProgramById(string id)
    {
        ApplicationProgram program = (ApplicationProgram)documentSet.ResolveId(id);
        return new ProgramDataSource(documentSet, program);
    }

    public ComObjectInstanceRef GetComObjectRef(string id, bool create)
    {
        ComObjectInstanceRef comObjectRef = null;

        if (comObjectRefs == null)
        {
            if (!create)
            {
                return null;
            }
            comObjectRefs = new Dictionary<string, ComObjectInstanceRef>();
        }

        comObjectRef = null;

        // With create false an unknown id gives null; with create true it is added as a new empty
        // reference, and repeated ids return the same instance.
        if (!comObjectRefs.TryGetValue(id, out comObjectRef) && create)
        {
            comObjectRef = new ComObjectInstanceRef();
            comObjectRefs.Add(id, comObjectRef);
        }

        return comObjectRef;
    }

    public void SetInstallation(Installation input)
    {
        this.installation = input;
    }
}
