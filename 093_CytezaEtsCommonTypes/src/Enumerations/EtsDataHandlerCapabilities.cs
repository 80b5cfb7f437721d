using System;

namespace Cyteza.Ets.Common.Types.Enumerations
{
    /// <summary>
    /// What the data handler of an application extension can do.
    /// </summary>
    [Flags]
    public enum EtsDataHandlerCapabilities
    {
        None = 0,
        ReadData = 1,
        WriteData = 2,
        Reconstruction = 4
    }
}
