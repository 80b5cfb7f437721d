/*
 * Declares a logic-assignment service that reports whether short frames are in use, returns one
 * parsed NgfcLogicAssign and builds the requests for its parameters.
 */
using System.Collections.Generic;
using Pellabex.Communication.Services.Interfaces;
using Extension.NGFC.Communication.Model;
using lanleLor.Base.Interfaces.Communication;

namespace Extension.NGFC.Communication.Services.Interfaces
{
    public interface INgfcLogicAssignService : IService
    {
        bool IsShortFrames();

        NgfcLogicAssign GetNgfcLogicAssignParameters();

        IEnumerable<IOperationRequest> GetAllNgfcLogicAssignParametersOperation();
    }
}
