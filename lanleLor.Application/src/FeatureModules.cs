using Autofac;
using lanleLor.Ip.IoC;

namespace lanleLor.Application
{
    /// <summary>The core feature modules the program registers beside the shell's own services.</summary>
    internal static class FeatureModules
    {
        public static readonly Module[] All = { new IPModule() };
    }
}
