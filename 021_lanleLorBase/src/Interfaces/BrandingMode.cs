namespace lanleLor.Base.Interfaces
{
    public enum BrandingMode
    {
        Default,
        lanleLor,
        Tool,
        Basic,
        Both,
        JbusTool,
        Diagnostics,
        DRAVEVIO,
        MELMENEX,
        Zalriza,
        Quasario
    }
}
