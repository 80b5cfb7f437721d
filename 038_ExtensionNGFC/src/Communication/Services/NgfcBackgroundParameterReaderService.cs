/*
 * Decides which device channels get their logic parameters read in the background and queues the
 * reads for each channel. ExecuteOperations gets the NGFC logic service from the supplied
 * parameter services and asks it for the parameters that must be read. If that list is empty it
 * returns and queues nothing. Otherwise it walks the device description's channels whose function
 * id equals the hex string of 0xE004. For each such channel that the list names, it stores the
 * operations the logic service returns in the base class's AllOperationsToExecute, keyed by
 * channel index.
 */
using System;
using Autofac;
using Pellabex.Binary.Utils;
using Pellabex.Communication.Services;
using Pellabex.Communication.Services.Interfaces;
using Pellabex.Interfaces;
using Extension.NGFC.Communication.Services.Interfaces;
using lanleLor.Base.Interfaces;
using System.Linq;
using Pellabex.Models;

namespace Extension.NGFC.Communication.Services
{
    public class NgfcBackgroundParameterReaderService : BackgroundParameterReaderService, INgfcBackgroundParameterReaderService
    {
        private readonly IDeviceDescriptionProvider _deviceDescriptionProvider;
        private readonly ICommunicationController _communicationController;

        public NgfcBackgroundParameterReaderService(IDeviceDescriptionProvider deviceDescriptionProvider, ICommunicationController communicationController)
            : base(communicationController)
        {
            _deviceDescriptionProvider = deviceDescriptionProvider;
            _communicationController = communicationController;
        }

        public override void ExecuteOperations(IParameterServices parameterServices)
        {
            var ngfcLogicService = parameterServices.GetService<INgfcLogicService>();

            var necessaryParameters = ngfcLogicService.GetAllNecessaryNgfcLogicParameters();
            // Count() walks the whole sequence. An empty result returns before any channel is
            // looked at.
            if (necessaryParameters.Count() == 0)
            {
                return;
            }

            foreach (var channel in _deviceDescriptionProvider.DeviceDescription.Channels
                .Where(x => x.Function?.Id == HexUtils.ConvertToHexString((ushort)0xE004)))
            {
                // The index is parsed as base 16, so "0A" gives 10. A non-hex string throws
                // FormatException, and a value above 0xFFFF throws OverflowException.
                ushort channelIndex = Convert.ToUInt16(channel.Index, 16);
                if (!necessaryParameters.Any(x => x.ChannelIndex == channelIndex))
                {
                    continue;
                }
                var entry =
                    necessaryParameters
                        .First(x => x.ChannelIndex == channelIndex);
                // ToList takes a snapshot of the operations for this channel at this moment. The
                // channel's index is the key it is filed under.
                AllOperationsToExecute.Add(channelIndex, ngfcLogicService.GetAllNgfcLogicParametersOperation(channelIndex).ToList());
            }

        }
    }
}
