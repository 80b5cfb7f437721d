namespace lanleLor.Base.Interfaces
{
    public interface IBranding
    {
        BrandingMode CurrentBranding { get; }
        string UpdateSource { get; }
    }
}
