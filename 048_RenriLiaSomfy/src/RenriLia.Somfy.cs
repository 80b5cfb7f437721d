[System.CodeDom.Compiler.GeneratedCode("Nerdbank.GitVersioning.Tasks", "3.6.146.9529")]
[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
internal static class ThisAssembly
{
    /// <summary>
    /// The version of the assembly, typically generated using Semantic Version 2.0.
    /// </summary>
    internal const string AssemblyInformationalVersion = "4.12.2+a75cf1fc78";
    /// <summary>
    /// The name of the assembly.
    /// </summary>
    internal const string AssemblyName = @"RenriLia.Somfy";
    /// <summary>
    /// The title of the assembly.
    /// </summary>
    internal const string AssemblyTitle = @"RenriLia.Somfy";
    /// <summary>
    /// The default namespace of the project. Typically used when generating new files into the project.
    /// </summary>
    internal const string RootNamespace = @"RenriLia.Somfy";
    /// <summary>
    /// The configuration of the assembly. This will typically be "Release" or "Debug".
    /// </summary>
    internal const string AssemblyConfiguration = @"Release";
    /// <summary>
    /// The four-integer-part file version.
    /// </summary>
    internal const string AssemblyFileVersion = "4.12.2.0";
    /// <summary>
    /// The four-integer-part version.
    /// </summary>
    internal const string AssemblyVersion = "4.12.2.0";
    /// <summary>
    /// The full Git commit hash.
    /// </summary>
    internal const string GitCommitId = @"a75cf1fc78559c2f7de6057bc4b26537da5fe7c1";
    /// <summary>
    /// The UTC date of the Git commit.
    /// </summary>
    internal static readonly global::System.DateTime GitCommitDate = new global::System.DateTime(639318142870000000L, global::System.DateTimeKind.Utc);
    /// <summary>
    /// Indicates whether this is a prerelease build, i.e. the semver of <see cref="AssemblyInformationalVersion"/> contains a prerelease identifier.
    /// </summary>
    internal const bool IsPrerelease = false;
    /// <summary>
    /// Indicates whether this is a public release build, i.e. the build is only intended for public consumption (e.g. NuGet).
    /// </summary>
    internal const bool IsPublicRelease = false;
}
