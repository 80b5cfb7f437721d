/*
 * Lets every assembly through the filter except one whose File value equals a single fixed name,
 * compared exactly and case-sensitively.
 */
using lanleLor.Base.Interfaces;
using lanleLor.Update.Interfaces;

namespace lanleLor.Update
{
    public class AssemblyFilter : IAssemblyFilter
    {
        public bool ConsiderAssembly(IAssemblyDescription assemblyDescription)
        {
            if (assemblyDescription.File == "EIBA.Interop.Falcon.dll")
            {
                return false;
            }

            return true;
        }
    }
}
