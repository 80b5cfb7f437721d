/*
 * Declares a module-level attribute, allowed at most once and not inherited, that records an
 * integer version.
 */
namespace System.Runtime.CompilerServices
{
    [System.AttributeUsage(System.AttributeTargets.Module, AllowMultiple = false, Inherited = false)]
    internal sealed partial class RefSafetyRulesAttribute : System.Attribute
    {
        public RefSafetyRulesAttribute(int version)
        {
            // Stores the version passed to the constructor.
            this.Version = version;
        }
    }
}
