/*
 * Maps up to eight playback operations to separately configured function references. The
 * capability lists only those operations whose reference is set, and it is null when none are set.
 * A directive whose reference is set starts that function through ExecuteFunctionNewThread and
 * then returns a response. The controller keeps no readable state, so GetProperties is empty,
 * proactive reporting is disabled, and there are no OnStart or OnStop overrides subscribing to
 * changes.
 */
using ObdaLio.Common.Common;
using ObdaLio.Common.Enums;
using ObdaLio.Common.Properties;
using ObdaLio.Helpers;
using BOSCommon.Object.Attributes;
using BOSCommon.References;
using BOSCommon.References.Common;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ObdaLio.Common.Interfaces
{
    /// <summary>
    /// https://developer.amazon.com/en-US/docs/alexa/device-apis/alexa-playbackcontroller.html
    /// </summary>
    [Serializable]
    public class AlexaPlaybackController : AlexaCapabilityInterface
    {
        /// <summary>
        /// Every reference starts empty, so a new controller advertises no operations and
        /// GetCapability returns null.
        /// </summary>
        public AlexaPlaybackController() : base()
        {
            PlayReference = new FunctionReference();
            PauseReference = new FunctionReference();
            StopReference = new FunctionReference();
            StartOverReference = new FunctionReference();
            PreviousReference = new FunctionReference();
            NextReference = new FunctionReference();
            RewindReference = new FunctionReference();
            FastForwardReference = new FunctionReference();
        }

        /// <summary>
        /// ctor used for deserialization
        /// </summary>
        /// <param name="info"></param>
        /// <param name="contex"></param>
        public AlexaPlaybackController(SerializationInfo info, StreamingContext contex) : base(info, contex) { }

        public override string InterfaceName
        {
            get { return "Alexa.PlaybackController"; }
        }

        /// <summary>
        /// The setting is hidden because there are no properties that could be reported.
        /// </summary>
        public override bool DisableProactivelyReportedSetting
        {
            get { return true; }
        }

        /// <summary>
        /// Each reference setting binds one operation independently, so any subset of operations
        /// can be configured.
        /// </summary>
        [SettingInfo(DisplayName = "Play Reference", Description = "Alexa, play *device*. See Alexa.PlaybackController for more info.")]
        public FunctionReference PlayReference { get; set; }

        [SettingInfo(DisplayName = "Pause Reference", Description = "Alexa, Pause *device*. See Alexa.PlaybackController for more info.")]
        public FunctionReference PauseReference { get; set; }

        [SettingInfo(DisplayName = "Stop Reference", Description = "Alexa, Stop *device*. See Alexa.PlaybackController for more info.")]
        public FunctionReference StopReference { get; set; }

        [SettingInfo(DisplayName = "Start Over Reference", Description = "Alexa, start over on *device*. See Alexa.PlaybackController for more info.")]
        public FunctionReference StartOverReference { get; set; }

        [SettingInfo(DisplayName = "Previous Reference", Description = "Alexa, go back on *device*. See Alexa.PlaybackController for more info.")]
        public FunctionReference PreviousReference { get; set; }

        [SettingInfo(DisplayName = "Next Reference", Description = "Alexa, next song/video/photo on *device*. See Alexa.PlaybackController for more info.")]
        public FunctionReference NextReference { get; set; }

        [SettingInfo(DisplayName = "Rewind Reference", Description = "Alexa, rewind on *device*. See Alexa.PlaybackController for more info.")]
        public FunctionReference RewindReference { get; set; }

        [SettingInfo(DisplayName = "Fast Forward Reference", Description = "Alexa, fast forward on *device*. See Alexa.PlaybackController for more info.")]
        public FunctionReference FastForwardReference { get; set; }

        #region Overrides

        /// <summary>
        /// Operation names are added in a fixed order, one for each configured reference. For
        /// example, if only Play and Next are set, the list is "Play", "Next". This method does not
        /// call IsSet; its count check returns null in exactly the case where IsSet is false.
        /// </summary>
        public override AlexaCapability GetCapability()
        {
            AlexaCapability RetVal = new AlexaCapability(InterfaceName) { SupportedOperations = new List<string>() };

            if (!PlayReference.Empty)
                RetVal.SupportedOperations.Add("Play");
            if (!PauseReference.Empty)
                RetVal.SupportedOperations.Add("Pause");
            if (!StopReference.Empty)
                RetVal.SupportedOperations.Add("Stop");
            if (!StartOverReference.Empty)
                RetVal.SupportedOperations.Add("StartOver");
            if (!PreviousReference.Empty)
                RetVal.SupportedOperations.Add("Previous");
            if (!NextReference.Empty)
                RetVal.SupportedOperations.Add("Next");
            if (!RewindReference.Empty)
                RetVal.SupportedOperations.Add("Rewind");
            if (!FastForwardReference.Empty)
                RetVal.SupportedOperations.Add("FastForward");

            if (RetVal.SupportedOperations.Count > 0)
                return RetVal;
            else
                return null;
        }

        /// <summary>
        /// Each case checks only its own reference, so an operation that was not advertised gets
        /// NO_SUCH_ENDPOINT even when other operations are configured.
        /// </summary>
        public override AlexaResponse HandleDirective(AlexaDirective directive)
        {
            switch (directive.Header.Name)
            {
                case "FastForward":
                    if (FastForwardReference.Empty)
                        return AlexaErrorResponseHelper.CreateErrorResponse(directive, AlexaErrorResponseEnum.NO_SUCH_ENDPOINT);

                    // The response is built right after this call returns. The same pattern is
                    // used in every case below.
                    FastForwardReference.ExecuteFunctionNewThread();
                    break;
                case "Next":
                    if (NextReference.Empty)
                        return AlexaErrorResponseHelper.CreateErrorResponse(directive, AlexaErrorResponseEnum.NO_SUCH_ENDPOINT);

                    // Next is handled the same way as FastForward: it is refused when empty and
                    // otherwise started.
                    NextReference.ExecuteFunctionNewThread();
                    break;
                case "Pause":
                    if (PauseReference.Empty)
                        return AlexaErrorResponseHelper.CreateErrorResponse(directive, AlexaErrorResponseEnum.NO_SUCH_ENDPOINT);

                    PauseReference.ExecuteFunctionNewThread();
                    break;
                case "Play":
                    if (PlayReference.Empty)
                        return AlexaErrorResponseHelper.CreateErrorResponse(directive, AlexaErrorResponseEnum.NO_SUCH_ENDPOINT);

                    // Play follows the same check-then-start pattern.
                    PlayReference.ExecuteFunctionNewThread();
                    break;
                case "Previous":
                    if (PreviousReference.Empty)
                        return AlexaErrorResponseHelper.CreateErrorResponse(directive, AlexaErrorResponseEnum.NO_SUCH_ENDPOINT);

                    PreviousReference.ExecuteFunctionNewThread();
                    break;
                case "Rewind":
                    if (RewindReference.Empty)
                        return AlexaErrorResponseHelper.CreateErrorResponse(directive, AlexaErrorResponseEnum.NO_SUCH_ENDPOINT);

                    RewindReference.ExecuteFunctionNewThread();
                    break;
                case "StartOver":
                    if (StartOverReference.Empty)
                        return AlexaErrorResponseHelper.CreateErrorResponse(directive, AlexaErrorResponseEnum.NO_SUCH_ENDPOINT);

                    // StartOver uses the same pattern; its directive name matches the operation
                    // name advertised in GetCapability.
                    StartOverReference.ExecuteFunctionNewThread();
                    break;
                case "Stop":
                    if (StopReference.Empty)
                        return AlexaErrorResponseHelper.CreateErrorResponse(directive, AlexaErrorResponseEnum.NO_SUCH_ENDPOINT);

                    StopReference.ExecuteFunctionNewThread();
                    break;
            }

            // The response's property list is always empty, because this controller exposes no
            // state.
            AlexaResponse RetVal = AlexaResponseHelper.CreateAlexaResponse(directive);
            RetVal.Context.Properties = GetProperties();

            return RetVal;
        }

        /// <summary>
        /// A new empty list is returned on each call, so callers can modify it without affecting
        /// later calls.
        /// </summary>
        public override List<AlexaProperty> GetProperties()
        {
            return new List<AlexaProperty>();
        }

        /// <summary>
        /// True when at least one of the eight references is configured.
        /// </summary>
        protected override bool IsSet()
        {
            if (PlayReference.Empty && PauseReference.Empty && StopReference.Empty && StartOverReference.Empty &&
                PreviousReference.Empty && NextReference.Empty && RewindReference.Empty && FastForwardReference.Empty)
                return false;
            return true;
        }

        #endregion
    }
}
