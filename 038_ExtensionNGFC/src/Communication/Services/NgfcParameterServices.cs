using Pellabex.Communication.Requests;
using Pellabex.Communication.Services;
using System;
using Extension.NGFC.Communication.Model.Handle;
using System.Collections.Generic;
using Pellabex.Communication.Model.Parameters;
using Extension.NGFC.Communication.Services.Interfaces;

namespace Extension.NGFC.Communication.Services
{
    /// <summary>
    /// Provides access to the NGFC parameter services.
    /// </summary>
    public class NgfcParameterServices : ParameterServices, INgfcParameterServices
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NgfcParameterServices"/> class.
        /// </summary>
        /// <param name="session">The <see cref="ISession"/> to implement.</param>
        /// <param name="ngfcBlindService"> The blind service to <see cref="INgfcBlindService"/> implement.</param>
        /// <param name="ngfcBlindTemplateService"> The <see cref="INgfcBlindTemplateService"/> to implement.</param>
        /// <param name="ngfcDeviceService"> The <see cref="INgfcDeviceService"/> to implement.</param>
        /// <param name="ngfcLogicService">The <see cref="INgfcLogicService"/> to implement.</param>
        /// <param name="ngfcManualService">The <see cref="INgfcManualService"/> to implement.</param>
        /// <param name="ngfcSafetyService">The <see cref="INgfcSafetyService"/> to implement.</param>
        /// <param name="ngfcShutterService">The <see cref="INgfcShutterService"/> to implement.</param>
        /// <param name="ngfcShutterTemplateService">The <see cref="INgfcShutterTemplateService"/> to implement.</param>
        /// <param name="ngfcSwitchService">The <see cref="INgfcSwitchService"/> to implement.</param>
        /// <param name="backgroundParameterReaderService">The <see cref="INgfcBackgroundParameterReaderService"/> to implement.</param>
        public NgfcParameterServices(
            ISession session,
            INgfcBlindService ngfcBlindService,
            INgfcBlindTemplateService ngfcBlindTemplateService,
            INgfcDeviceService ngfcDeviceService,
            INgfcLogicService ngfcLogicService,
            INgfcManualService ngfcManualService,
            INgfcSafetyService ngfcSafetyService,
            INgfcShutterService ngfcShutterService,
            INgfcShutterTemplateService ngfcShutterTemplateService,
            INgfcSwitchService ngfcSwitchService,
            INgfcBackgroundParameterReaderService backgroundParameterReaderService) : base(session, backgroundParameterReaderService)
        {
            AddService(ngfcBlindService);
            AddService(ngfcBlindTemplateService);
            AddService(ngfcDeviceService);
            AddService(ngfcLogicService);
            AddService(ngfcManualService);
            AddService(ngfcSafetyService);
            AddService(ngfcShutterService);
            AddService(ngfcShutterTemplateService);
            AddService(ngfcSwitchService);
        }

        /// <inheritdoc/>
        public override IEnumerable<IParameter> GetParametersForChannel(ushort channelIndex, string functionHandle)
        {
            NgfcFunctionHandle handle = (NgfcFunctionHandle)Enum.Parse(typeof(NgfcFunctionHandle), functionHandle);

            switch (handle)
            {
                case NgfcFunctionHandle.FID_JASBLIND:
                    return GetService<INgfcBlindService>().GetNgfcBlindParameters(channelIndex).GetParameters();
                case NgfcFunctionHandle.FID_JASBLIND_TEMPLATE:
                    return GetService<INgfcBlindTemplateService>().GetNgfcBlindTemplateParameters().GetParameters();
                case NgfcFunctionHandle.FID_JASDEVICE:
                    return GetService<INgfcDeviceService>().GetNgfcDeviceParameters().GetParameters();
                case NgfcFunctionHandle.FID_JASLOGIC:
                    return GetService<INgfcLogicService>().GetNgfcLogicParameters(channelIndex).GetParameters();
                case NgfcFunctionHandle.FID_JASMANUAL_CONTROL:
                    return GetService<INgfcManualService>().GetNgfcManualParameters().GetParameters();
                case NgfcFunctionHandle.FID_JASSAFETY:
                    return GetService<INgfcSafetyService>().GetNgfcSafetyParameters().GetParameters();
                case NgfcFunctionHandle.FID_JASSHUTTER:
                    return GetService<INgfcShutterService>().GetNgfcShutterParameters(channelIndex).GetParameters();
                case NgfcFunctionHandle.FID_JASSHUTTER_TEMPLATE:
                    return GetService<INgfcShutterTemplateService>().GetNgfcShutterTemplateParameters().GetParameters();
                case NgfcFunctionHandle.FID_JASSWITCH:
                    return GetService<INgfcSwitchService>().GetNgfcSwitchParameters(channelIndex).GetParameters();
                default:
                    throw new ArgumentOutOfRangeException(nameof(functionHandle));
            }
        }
    }
}
