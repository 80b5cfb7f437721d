namespace Pellabex.Xml.Processing.Steps
{
    using System.Collections.Generic;
    using System.Linq;
    using Pellabex.Models;
    using Pellabex.Models.Info;
    using Pellabex.Utils;

    /// <summary>
    /// Represents the step that reads the Channels info.
    /// </summary>
    public class ReadChannelsInfoStep : PipelineStepBase
    {
        private readonly IExternalDataProvider _externalDataProvider;

        /// <summary>
        /// constructor with external data provider
        /// </summary>
        /// <param name="xmlInfoProvider">information provider for xml</param>
        /// <param name="externalDataProvider">external data provider</param>
        public ReadChannelsInfoStep(IXmlFileStreamProvider xmlInfoProvider, IExternalDataProvider externalDataProvider) : base(xmlInfoProvider)
        {
            _externalDataProvider = externalDataProvider;
        }

        /// <summary>
        /// Allows us to process the Channels from the description file.
        /// </summary>
        /// <param name="deviceDescription">
        /// Device description.
        /// </param>
        /// <returns>
        /// DeviceDescription.
        /// </returns>
        public override DeviceDescription? Process(DeviceDescription deviceDescription)
        {
            CanContinue = true;

            try
            {
                var channelsInfo = _externalDataProvider.ProvideChannelInfos();
                ReadChannelData(deviceDescription, channelsInfo);
                return deviceDescription;
            }
            catch (System.Exception ex)
            {
                _exceptions.Add(new PipelineStepException(
                    PipelineStepExceptionType.IncorrectChannelFileException, ex));
                CanContinue = false;
                return null;
            }
        }

        private void ReadChannelData(DeviceDescription deviceDescription,
            IEnumerable<ChannelInfo> channelsInfo)
        {
            foreach (var channel in deviceDescription.Channels)
            {
                var channelInfo = channelsInfo.FirstOrDefault(x => x.Id == channel.Id);
                if (channelInfo != null)
                {
                    channel.ChannelInfo = channelInfo;
                }
                else
                {
                    _exceptions.Add(
                        new PipelineStepException(PipelineStepExceptionType.IncorrectChannelIdException));
                }
            }
        }
    }
}
