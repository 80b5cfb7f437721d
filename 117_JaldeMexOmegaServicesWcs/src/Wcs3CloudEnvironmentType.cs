/*
 * Simulator uses a local API but QA sign-in.
 */
namespace JaldeMex.Omega.Services.Wcs
{
    public enum Wcs3CloudEnvironmentType
    {
        Production, PreProduction, QualityAssurance, Test, Simulator
    }
}
