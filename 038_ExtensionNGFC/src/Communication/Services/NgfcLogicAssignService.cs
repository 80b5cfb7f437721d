/*
 * Reads and caches the logic assignment settings of function 0xE03D, always requesting them on
 * channel 32. GetAllNgfcLogicAssignParametersOperation produces the read requests.
 * GetNgfcLogicAssignParameters builds one NgfcLogicAssign from the Data of the collected entries
 * on its first call. That model is kept until Clear empties both the cache and the collection.
 */
using Autofac;
using lanleLor.Base;
using lanleLor.Base.Interfaces;
using lanleLor.Base.Interfaces.Communication;
using lanleLor.Communication;
using lanleLor.Communication.PropertiesGenerator;
using Pellabex.Binary.Utils;
using Pellabex.Communication;
using Pellabex.Communication.Requests;
using Pellabex.Communication.Responses;
using Pellabex.Communication.Responses.Parameters;
using Pellabex.Communication.Services;
using Pellabex.Communication.Services.Interfaces;
using Pellabex.Interfaces;
using Pellabex.Models;
using Pellabex.Utils;
using Extension.NGFC.Communication.Model;
using Extension.NGFC.Communication.Model.Handle;
using Extension.NGFC.Communication.Services.Interfaces;
using Extension.NGFC.Xml.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Extension.NGFC.Communication.Services
{
    public class NgfcLogicAssignService : BaseService, INgfcLogicAssignService
    {
        private NgfcLogicAssign _ngfcLogicAssign;

        public INgfcDependencyChecker DependencyChecker { get; set; }

        public NgfcLogicAssignService(ICommunicationController communicationController, ISession session, IOperationCreator operationCreator, IDeviceDescriptionProvider deviceDescriptionProvider, IFramesService framesService)
            : base(communicationController, session, operationCreator, deviceDescriptionProvider, framesService) { }

        /// <summary>
        /// Throws ArgumentNullException when nothing has been collected and
        /// InvalidOperationException when function 0xE03D is missing. The cache stays null after
        /// either throw, so the next call retries.
        /// </summary>
        public NgfcLogicAssign GetNgfcLogicAssignParameters()
        {
            if (_ngfcLogicAssign == null)
            {
                var parameters = ReadAllChannelParameters
                .Select(x => x.Data)
                .ToList();

                if (parameters == null || parameters.Any() == false)
                    throw new ArgumentNullException("There are no logic assign parameters.");

                var functionModel = DeviceDescriptionProvider.DeviceDescription.Functions.First(x => x.Id == ((ushort)0xE03D).ConvertToHexString());
                _ngfcLogicAssign = new NgfcLogicAssign(parameters, functionModel);
            }

            return _ngfcLogicAssign;
        }

        public IEnumerable<IOperationRequest> GetAllNgfcLogicAssignParametersOperation()
        {
            IsChannelEnabled = true;
            // The channel is the literal 32, not a parameter. IsChannelEnabled is switched on
            // before the requests are built and stays on.
            return GetAllParametersOperations(32, ((ushort)0xE03D).ConvertToHexString(), 0x01, 0x00);
        }

        /// <summary>
        /// The cache and the collection must be cleared together; clearing only the cache would
        /// rebuild the model from old entries.
        /// </summary>
        public override void Clear()
        {
            _ngfcLogicAssign = null;
            ReadAllChannelParameters.Clear();
        }

        /// <summary>
        /// Explicit IService implementation; the unqualified call binds to the class's
        /// IsSimulatedDevice, not to this member.
        /// </summary>
        bool IService.IsSimulatedDevice()
        {
            return IsSimulatedDevice();
        }
    }
}
