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
        BelveRix,
        C4,
        Bribelia,
        Anthem,
        SiemensBranding,
        SelsatiaBranding,
        // the spelling 090 reads: the same brands as the configurator's DRAVEVIO and MELMENEX
        Melmenex = MELMENEX,
        Dravevio = DRAVEVIO
    }
}
