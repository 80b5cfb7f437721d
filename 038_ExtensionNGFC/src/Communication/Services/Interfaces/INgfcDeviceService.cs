/*
 * Declares a device-wide service that returns one NgfcDeviceModel, builds requests for its
 * parameters and commands all shutters together, so no member takes a channel index. Position,
 * slat and scene values are single bytes.
 */
using System.Collections.Generic;
using Pellabex.Communication.Services.Interfaces;
using Extension.NGFC.Communication.Model;
using Extension.NGFC.Communication.Model.Handle;
using lanleLor.Base.Interfaces.Communication;

namespace Extension.NGFC.Communication.Services.Interfaces
{
    public interface INgfcDeviceService : IService
    {
        NgfcDeviceModel GetNgfcDeviceParameters();

        IEnumerable<IOperationRequest> GetAllNgfcDeviceParametersOperation();

        bool MoveAllShutters(bool moveUp);

        bool StopMovingAllShutters();

        bool MoveShuttersToPosition(byte shutterPosition);

        bool AdjustSlatsPosition(byte slatsPosition);

        bool RecallScene(byte sceneNumber);

        bool StoreScene(byte sceneNumber);

        bool CheckIfDependencyIsEnabled(NgfcDeviceInputHandle sahDeviceInputHandle);
    }
}
