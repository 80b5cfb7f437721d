/*
 * Declares the NGFC shutter-template contract: a short-frames flag, channel-name lookup, the
 * template parameter model, and operation requests for parameters and names.
 * GetNgfcShutterTemplateParameters takes no channel index, unlike the two request builders.
 */
using System.Collections.Generic;
using Pellabex.Communication.Services.Interfaces;
using Extension.NGFC.Communication.Model;
using lanleLor.Base.Interfaces.Communication;

namespace Extension.NGFC.Communication.Services.Interfaces
{
    /// <summary>
    /// INgfcShutterTemplateService interface is designed to perform NGFC's shuttertemplate specific functionality.
    /// </summary>
    public interface INgfcShutterTemplateService : IService
    {
        bool IsShortFrames();

        string GetChannelName(ushort channelIndex, string handle);

        NgfcShutterTemplate GetNgfcShutterTemplateParameters();

        IEnumerable<IOperationRequest> GetAllNgfcShutterTemplateParametersOperation(ushort channelIndex);

        IEnumerable<IOperationRequest> GetShutterTemplateNamesOperation(ushort channelIndex);
    }
}
