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
        Quasario,
        Free,
        Melmenex,
        Dravevio,
        BelveRix,
        C4,
        Bribelia,
        Anthem,
        SiemensBranding,
        SelsatiaBranding
    }
}
