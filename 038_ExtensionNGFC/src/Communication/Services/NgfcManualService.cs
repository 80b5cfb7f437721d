using Pellabex.Communication.Requests;
using Pellabex.Communication.Responses.Parameters;
using Pellabex.Communication.Services;
using Pellabex.Communication.Services.Interfaces;
using Pellabex.Interfaces;
using Pellabex.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using lanleLor.Base;
using lanleLor.Base.Interfaces;
using lanleLor.Base.Interfaces.Communication;
using Extension.NGFC.Communication.Model;
using Extension.NGFC.Communication.Model.Handle;
using Extension.NGFC.Xml.Interfaces;
using Pellabex.Communication;
using Pellabex.Utils;
using Extension.NGFC.Communication.Services.Interfaces;
using Pellabex.Binary.Utils;

namespace Extension.NGFC.Communication.Services
{
    /// <summary>
    /// Provides access to an NGFC Manual and its parameters.
    /// </summary>
    public class NgfcManualService : BaseService, INgfcManualService
    {
        private const ushort ManualControlFunctionId = 0xE016;

        private NgfcManual _ngfcManual;

        /// <summary>
        /// Gets or sets the <see cref="INgfcDependencyChecker"/> of the <see cref="NgfcManualService"/>.
        /// </summary>
        public INgfcDependencyChecker DependencyChecker { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="NgfcManualService"/> class.
        /// </summary>
        /// <param name="communicationController">The <see cref="ICommunicationController"/> to implement.</param>
        /// <param name="session">The <see cref="ISession"/> to implement.</param>
        /// <param name="operationCreator">The <see cref="IOperationCreator"/> to implement.</param>
        /// <param name="deviceDescriptionProvider">The <see cref="IDeviceDescriptionProvider"/> to implement.</param>
        /// <param name="framesService">The <see cref="IFramesService"/> to implement.</param>
        public NgfcManualService(ICommunicationController communicationController, ISession session, IOperationCreator operationCreator, IDeviceDescriptionProvider deviceDescriptionProvider, IFramesService framesService) :
            base(communicationController, session, operationCreator, deviceDescriptionProvider, framesService)
        {
        }

        /// <summary>
        /// Gets the <see cref="NgfcManual"/> parameters of the device.
        /// </summary>
        /// <returns>The NGFC manual parameters of the device.</returns>
        public NgfcManual GetNgfcManualParameters()
        {
            if (_ngfcManual == null)
            {
                List<byte[]> readArgs = ReadAllChannelParameters.Select(x => x.Data).ToList();
                if (!readArgs.Any())
                {
                    throw new ArgumentNullException($"There are no manual control parameters.");
                }

                Function function = DeviceDescriptionProvider.DeviceDescription.Functions.First(x => x.Id == HexUtils.ConvertToHexString(ManualControlFunctionId));

                _ngfcManual = new NgfcManual(readArgs, function);
            }

            return _ngfcManual;
        }

        /// <summary>
        /// Gets all the Manual parameter read operations of the device.
        /// </summary>
        /// <returns>Returns a collection of the manual parameter read operations.</returns>
        public IEnumerable<IOperationRequest> GetAllNgfcManualParametersOperation()
        {
            IsChannelEnabled = true;
            return GetAllParametersOperations(2, HexUtils.ConvertToHexString(ManualControlFunctionId), 1, 0);
        }

        /// <summary>
        /// Clears the data of the service.
        /// </summary>
        public override void Clear()
        {
            _ngfcManual = null;
            ReadAllChannelParameters.Clear();
        }
    }
}
