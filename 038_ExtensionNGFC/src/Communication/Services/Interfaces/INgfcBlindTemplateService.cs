/*
 * Declares a blind template service. It reports whether short frames are in use, returns channel
 * names and one parsed NgfcBlindTemplate, and builds request sequences for its parameters and
 * names.
 */
using System.Collections.Generic;
using Pellabex.Communication.Services.Interfaces;
using Extension.NGFC.Communication.Model;
using lanleLor.Base.Interfaces.Communication;

namespace Extension.NGFC.Communication.Services.Interfaces
{
    public interface INgfcBlindTemplateService : IService
    {
        bool IsShortFrames();

        string GetChannelName(ushort channelIndex, string handle);

        NgfcBlindTemplate GetNgfcBlindTemplateParameters();

        IEnumerable<IOperationRequest> GetAllNgfcBlindTemplateParametersOperation(ushort channelIndex);

        IEnumerable<IOperationRequest> GetBlindTemplateNamesOperation(ushort channelIndex);
    }
}
