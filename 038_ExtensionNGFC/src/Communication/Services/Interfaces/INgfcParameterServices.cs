using Pellabex.Communication.Services.Interfaces;

namespace Extension.NGFC.Communication.Services.Interfaces
{
    /// <summary>The NGFC services (blind, shutter, switch, logic, safety, manual, device, templates) over one client session.</summary>
    public interface INgfcParameterServices : IParameterServices
    {
    }

    /// <summary>Reads the NGFC logic channels' parameters in the background after connecting.</summary>
    public interface INgfcBackgroundParameterReaderService : IBackgroundParameterReaderService
    {
    }
}
